using System.Collections.Generic;
using UnityEngine;
using ZalviMex.NetworkData;

/// <summary>
/// The places for toys in the base: each a status badge with its toy, filled from the player's placed toys
/// (place index, shop item) and their buffs.
/// </summary>
public class ToyPlaceManager : MonoBehaviour
{
    public List<ToyStatusUI> Places = new List<ToyStatusUI>();

    public void RefrershAll()
    {
        for (int i = 0; i < Places.Count; i++)
        {
            ToyPlaceData place = ManagerSave.Player.Toys.Find(x => x.index == i);
            unitShopItem item = null;
            BuffData buff = null;
            if (place != null)
            {
                item = new unitShopItem();
                item.SetInfo(place.id);
                buff = ManagerSave.Player.Buffs.Find(place.id);
            }
            // The toy first: the badge refreshes the toy's effects with the toy's buff.
            Places[i].Toy.Refresh(item, buff);
            Places[i].Refresh(item, buff);
        }
    }

    public void Resort(Canvas inCanvas)
    {
        foreach (ToyStatusUI place in Places)
        {
            place.Toy.PanelCanvas = inCanvas;
            place.PanelCanvas = inCanvas;
        }
    }
}
