/*
 * Shows one announcement banner: Refresh stores the table row and loads its banner sprite into
 * BoardImage, and the click handler opens that row's panel only when the row names one.
 */
using UnityEngine;


using UnityEngine.UI;
using UGui;
using Stores;
public class AnnounceBoardInfo : MonoBehaviour {

    public Image BoardImage;

    private AnnounceTableData _data; 

    public void Refresh( AnnounceTableData data )
    {
        _data = data;
        ManagerBundle.GameBundle.GetSpriteAsync(  data.BannerImage, E_BundleKind.Banner, this.BoardImage);
    }

    public void onButtonClick(AnnounceBoardInfo boardInfo ){

		if( !string.IsNullOrEmpty( boardInfo._data.PanelName ) ){
            UIAudioHelper.Play(eAudioType.Enter);
			AnnounceTableData.OnOpenPanel( boardInfo._data );
		}

    } 


}
