using UnityEngine;
using System.Collections.Generic;
public class MemoryPool
{
    private List<GameObject> Item_List = new List<GameObject>();
    private List<bool> Item_Use = new List<bool>();
    public void Create(GameObject original, int count, Transform parent)
    {
        for (int i = 0; i < count; i++) { GameObject Item = Object.Instantiate(original, parent); Item.SetActive(false); Item_List.Add(Item); Item_Use.Add(false); }
    }
    public GameObject NewItem()
    {
        int i = Item_Use.IndexOf(false);
        if (i < 0) { return null; }
        Item_Use[i] = true; Item_List[i].SetActive(true);
        return Item_List[i];
    }
    public void RemoveItem(GameObject Item)
    {
        int i = Item_List.IndexOf(Item);
        Item_Use[i] = false; Item.SetActive(false);
    }
    public void ClearItem() { for (int i = 0; i < Item_List.Count; i++) { Item_Use[i] = false; Item_List[i].SetActive(false); } }
    public void Dispose() { for (int i = 0; i < Item_List.Count; i++) { Object.Destroy(Item_List[i]); } Item_List.Clear(); Item_Use.Clear(); }
}
