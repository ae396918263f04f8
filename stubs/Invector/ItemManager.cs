// Stand-in for the Invector item manager: items from the start list, an inventory's equip areas, equipping weapons
// (a gun's clip stays with its item while another is held).
using System;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;

namespace Invector.ItemManager
{
    /// <summary>
    /// Start copies each start reference's item from the item list data by id, with the reference's
    /// amount and attributes, and hands auto-equip items to the first equip area of the scene's
    /// inventory. EquipItemV2 destroys the held object after saving a gun's clip count into its
    /// item, then spawns the new one, restores its saved clip, and points the melee and shooter
    /// managers at it.
    /// </summary>
    [Serializable]
    public class vItemAttribute
    {
        public int value;
    }

    [Serializable]
    public class ItemReference
    {
        public int id;
        public int amount = 1;
        public bool autoEquip;
        public List<vItemAttribute> attributes = new List<vItemAttribute>();
    }

    [Serializable]
    public class vItem
    {
        public int id;
        public string name;
        public int amount;
        public int? ammoCount;
        public List<vItemAttribute> attributes = new List<vItemAttribute>();
        public GameObject originalObject;
    }

    [Serializable]
    public class vEquipArea
    {
        public vItem currentEquippedItem;
        public GameObject equippedObject;
    }

    [Serializable]
    public class ChangeEquipmentControl
    {
        public vEquipArea equipArea = new vEquipArea();
    }

    public class vInventory : MonoBehaviour
    {
        public List<ChangeEquipmentControl> changeEquipmentControllers = new List<ChangeEquipmentControl>();
    }

    public class vItemManager : MonoBehaviour
    {
        public List<vItem> itemListData = new List<vItem>();
        public List<ItemReference> startItems = new List<ItemReference>();
        public List<vItem> items = new List<vItem>();

        void Start()
        {
            var inventory = FindObjectOfType<vInventory>();
            foreach (var reference in startItems)
            {
                var data = itemListData.Find(i => i.id == reference.id);
                var item = new vItem { id = data.id, name = data.name, amount = reference.amount, originalObject = data.originalObject };
                item.attributes = reference.attributes.ConvertAll(a => new vItemAttribute { value = a.value });
                items.Add(item);
                if (reference.autoEquip && inventory)
                    EquipItemV2(inventory.changeEquipmentControllers[0].equipArea, item);
            }
        }

        public vItem GetItem(int id)
        {
            return items.Find(i => i.id == id);
        }

        public void EquipItemV2(vEquipArea equipArea, vItem item)
        {
            if (equipArea.currentEquippedItem == item)
                return;
            if (equipArea.equippedObject)
            {
                if (equipArea.equippedObject.GetComponent<vShooterWeapon>() is vShooterWeapon held && held)
                    equipArea.currentEquippedItem.ammoCount = held.ammoCount;
                Destroy(equipArea.equippedObject);
            }
            equipArea.currentEquippedItem = item;
            equipArea.equippedObject = Instantiate(item.originalObject, transform);
            if (equipArea.equippedObject.GetComponent<vShooterWeapon>() is vShooterWeapon weapon && weapon && item.ammoCount.HasValue)
                weapon.ammoCount = item.ammoCount.Value;
            var shooter = GetComponent<vShooterManager>();
            var melee = GetComponent<vMeleeManager>();
            if (melee)
                melee.rightWeapon = equipArea.equippedObject.GetComponent<vMeleeWeapon>();
            if (shooter)
            {
                shooter.rWeapon = equipArea.equippedObject.GetComponent<vShooterWeapon>();
                shooter.UpdateTotalAmmo(false);
                shooter.onChangeWeapon.Invoke(shooter.rWeapon ? shooter.rWeapon.ammoID : item.id);
            }
        }
    }
}
