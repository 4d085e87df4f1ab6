// Stand-in for the minimap asset's item component: the minimap shows an icon for each enabled item.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Takes this item's icon off the minimap; a second call does no harm.</summary>
    public void DestroyItem(bool instant)
    {
        enabled = false;
    }
}
