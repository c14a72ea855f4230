/*
 * Sizes the camera's viewport to the screen area left after pixel paddings, narrowing it so the
 * picture keeps a target width-to-height ratio with centered bars. Awake falls back to the Camera
 * on the same object, and Start and UpdateAspectRatio apply the first ratio in the table.
 * ShiftAspectRatio steps through the table in a cycle.
 */
using UnityEngine;

public class CameraAspectRatioController : MonoBehaviour
{
	/*
     * ローカル配置カメラに持たせて、aspect ratio を自動制御する。
	*/

    public Camera TargetCamera;

    public float PaddingTop;

    public float PaddingLeft;

    public float PaddingBottom;

    public float PaddingRight;

    private int aspectRatioIndex = 0;

    // 三つの画面比率に対応　iPhone, Hagaki, Pad
    // 必ず大きい比率が 0 になるように配置する
    private float[] aspectRatio = new float[] { 16.0f / 9.0f, 3f / 2f, 4f / 3f };

    private void Awake()
    {
        if (TargetCamera == null)
        {
            TargetCamera = GetComponent<Camera>();
        }
    }

    void Start()
    {
        SetAspectRatio(aspectRatio[0]);
    }

    /// <summary>
    /// Layout を再考した時に参照して呼ぶ
    /// </summary>
    public void UpdateAspectRatio()
    {
        SetAspectRatio(aspectRatio[0]);
    }

    #region 主に開発時に見た目を確認するために作った機能。
    /// <summary>
    /// The index wraps by one step: at index 2, diff 1 gives 3, which resets to 0; at index 0, diff
    /// -1 gives the last index, 2.
    /// </summary>
    private void ShiftAspectRatio(int diff = 0)
    {
        aspectRatioIndex += diff;
        if (aspectRatioIndex < 0)
        {
            aspectRatioIndex = aspectRatio.Length - 1;
        }
        else if (aspectRatioIndex > aspectRatio.Length - 1)
        {
            aspectRatioIndex = 0;
        }

        float targetAspect = aspectRatio[aspectRatioIndex];
        SetAspectRatio(targetAspect);
    }
    #endregion 主に開発時に見た目を確認するために作った機能。

    private void SetAspectRatio(float targetAspect)
    {
        // This is the ratio of the padded pixel area, not of the full screen.
        float windowaspect = this.Width / this.Height;
        if (Mathf.Approximately(windowaspect, targetAspect))
        {
            // ぴったりなので、レターボックスなしでパディング内の全体を使う
            TargetCamera.rect = new Rect(UnitLeft, UnitBottom, UnitWidth, UnitHeight);
        }
        else if (windowaspect > targetAspect)
        {
            // 枠が横に広いので、左右に余白ができるように幅を狭める
            float align = (1.0f - targetAspect / windowaspect) * UnitWidth;
            // For example, a window ratio of 2.0 and a target of 16/9 give align = (1 - 0.889) ×
            // UnitWidth. The width shrinks by that amount, and half of it shifts the left edge so
            // the view stays centered.
            TargetCamera.rect = new Rect(UnitLeft + align / 2.0f, UnitBottom, UnitWidth - align, UnitHeight);
        }
        else
        {
            // 枠が縦に長いので、上下に余白ができるように高さを狭める
            float align = (1.0f - windowaspect / targetAspect) * UnitHeight;
            // This mirrors the wider case on the vertical axis. The height shrinks, and the bottom
            // edge rises by half the removed height.
            TargetCamera.rect = new Rect(UnitLeft, UnitBottom + align / 2.0f, UnitWidth, UnitHeight - align);
        }
    }

    #region パディング表示計算

    /// <summary>
    /// The Unit properties divide pixel sizes by the screen size to get 0–1 fractions for
    /// Camera.rect, whose origin is at the bottom left.
    /// </summary>
    private float Width { get { return Screen.width - PaddingLeft - PaddingRight; } }

    private float Height { get { return Screen.height - PaddingTop - PaddingBottom; } }
    private float UnitWidth { get { return Width / Screen.width; } }

    private float UnitHeight { get { return Height / Screen.height; } }

    private float UnitLeft { get { return PaddingLeft / Screen.width; } }

    private float UnitRight { get { return (Screen.width - PaddingRight) / Screen.width; } }

    private float UnitTop { get { return (Screen.height - PaddingTop) / Screen.height; } }

    private float UnitBottom { get { return PaddingBottom / Screen.height; } }

    #endregion

}
