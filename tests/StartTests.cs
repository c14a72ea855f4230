/*
 * Opens the version label and the camera letterbox controller through Screens.Open. It checks the
 * label text and Camera.main.rect, which must keep a 16:9 view inside the screen and its paddings.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("Game")]
    public class StartTests
    {
        [Fact]
        public void VersionLabelShowsVersionServerAndPlatform()
        {
            Screens.Open("VersionTextUI");
            Assert.Equal("Version 1.0.6.9594 Local Android", GameObject.Find("VersionText").GetComponent<Text>().text);
        }

        /// <summary>
        /// The rects are fractions of the screen. At 2400x1080 a 16:9 view is 1920 wide, 0.8 of the
        /// width, centred at x 0.1. At 1440x1080 it is 810 high, 0.75 of the height, at y 0.125.
        /// </summary>
        [Theory]
        [InlineData(2400, 1080, 0.1f, 0f, 0.8f, 1f)]    // wide: bars left and right
        [InlineData(1440, 1080, 0f, 0.125f, 1f, 0.75f)] // tall (4:3): bars top and bottom
        [InlineData(1920, 1080, 0f, 0f, 1f, 1f)]        // exactly 16:9
        public void CameraLetterboxKeeps16By9(int w, int h, float x, float y, float rw, float rh)
        {
            Screens.Open("CameraAspectRatioController", w.ToString(), h.ToString());
            var r = Camera.main.rect;
            Assert.Equal(new[] { x, y, rw, rh }, new[] { r.x, r.y, r.width, r.height }, new Near());
        }

        [Fact]
        public void CameraLetterboxStaysInsideThePaddings()
        {
            // 100 px padding on the left of a 2020x1080 screen leaves 1920x1080, exactly 16:9.
            Screens.Open("CameraAspectRatioController", "2020", "1080", "0", "100", "0", "0");
            var r = Camera.main.rect;
            Assert.Equal(new[] { 100f / 2020, 0f, 1920f / 2020, 1f }, new[] { r.x, r.y, r.width, r.height }, new Near());
        }

        /// <summary>
        /// Compares floats within 1e-4. GetHashCode is constant, so values counted as equal also
        /// hash alike.
        /// </summary>
        private class Near : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4f; }
            public int GetHashCode(float f) { return 0; }
        }
    }
}
