using UnityEngine;

/// <summary>
/// This script lets you specify an array of item IDs on start, which will then be added as items to the InvEquipment script.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;


    /// <summary>
    /// Runs once. A null or empty list equips nothing, but the component still destroys itself at
    /// the end.
    /// </summary>
    private void Start ()
    {
        // 装备类 EquipItems是挂载在一个Equipment上的，
        // itemsIDs是一个数组 多处地方可添加物品
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment iev = GetComponent<InvEquipment>();   // 挂载“交互装备”类
            // Adds the equipment component when the object lacks one, so Equip below has a target.
            if (iev == null)
            {
                iev = gameObject.AddComponent<InvEquipment>();
            }

            int maxQuality = 12;

            // 遍历此设备上的物品ID
            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                // 根据物品ID查找其余信息
                InvBaseItem baseItem = InvDatabase.FindByID(id);

                if (baseItem != null)
                {
                    // 通过ID把物品添加到此装备上
                    InvGameItem item = new InvGameItem(id, baseItem);
                    
                    // Integer Random.Range excludes its upper bound, so quality is drawn from 0
                    // through 11.
                    item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);        // 随机品质
                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);    // 随机等级

                    iev.Equip(item);    // 最后添加此物品到装备上
                }
                else
                {
                    ZpLog.Normal(ZpLog.E_Category.None, "[EquipItems] - Can't resolve the item ID of " + id);
                }
            }
        }

        // 删除自身
        Destroy(this);
    }
}
