/*
 * Drives an album screen with four sub-pages, Wiki, Story, Item and Character, picked by index
 * through the enum values. The base panel calls OnPageShow with a page index. That index turns on
 * only the matching page and refreshes it. After opening, some page buttons are locked.
 */
using UnityEngine.UI;

public class AlbumPanel : BaseZalviMexPanel
{
    public const string Name = "UGuiPrefabs/AlbumPanel";
    public UGui.AlbumCharacterPage			CharacterPage;


    public UGui.AlbumItemPage				ItemPage;
    public UGui.AlbumStoryPage				StoryPage;
    public UGui.AlbumWikiPage				WikiPage;
    
    public enum eAlbumPage
    {
        Wiki        = 0,
        Story       = 1,
        Item        = 2,
        Character    = 3,
    }

    public eAlbumPage						Currentpage { get; protected set; }


    public override void AfterOpen( )
    {
        // The bound stops before Character (3) and Story is skipped, so only the Wiki (0) and Item
        // (2) buttons are toggled off and made non-interactable.
        for( int i = 0; i < (int)eAlbumPage.Character; ++i )
        {
            if( i == (int)eAlbumPage.Story ) continue;
            MainBoardUi.PageButtons[i].Toggle(false);
            MainBoardUi.PageButtons[i].ButtonPage.interactable = false;
        }
    }

    protected override void OnPageShow( int inPageIndex )
    {
        // The index is not range-checked. For a value outside 0–3, every SetActive call gets
        // false, yet the default branch still refreshes CharacterPage.
        Currentpage = (eAlbumPage)inPageIndex;

        UGui.UIHelper.SetActive( this.CharacterPage, (Currentpage == eAlbumPage.Character) );
        UGui.UIHelper.SetActive( this.ItemPage, (Currentpage == eAlbumPage.Item) );
        UGui.UIHelper.SetActive( this.StoryPage, (Currentpage == eAlbumPage.Story) );
        UGui.UIHelper.SetActive( this.WikiPage, (Currentpage == eAlbumPage.Wiki) );

        switch( Currentpage )
        {
            case eAlbumPage.Wiki:
                this.WikiPage.Refresh( );
                break;


            case eAlbumPage.Story:
                this.StoryPage.Refresh( );
                break;


            case eAlbumPage.Item:
                this.ItemPage.Refresh( );
                break;


            case eAlbumPage.Character:
            default:
                this.CharacterPage.Refresh( UGui.eAlbumCharacterPage.Combo );
                break;
        }
    }

    protected override void OnPanelClose( )
    {
        ClosePanel( null );
    }
}
