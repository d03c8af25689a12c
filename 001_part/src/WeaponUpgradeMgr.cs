/*
 * Menu controller for paging through a character's weapon upgrade paths. refreshContents reloads
 * the character data, stores the character id, and shows the path at currentIndex: the Unlock or
 * Upgrade label with its cost, the pooled weapon model, and the path's name and description.
 * Button events arrive through onEvent, keyed by elemData1: Upgrade spends coins and upgrades,
 * while NextWeapon and PrevWeapon wrap the index and refresh. refreshContents must run before any
 * event, since the other methods look up characterId.
 */
using UnityEngine;

/**********************************************************
 * Shows a character's weapons and lets them be unlocked
 * and upgraded.
 **********************************************************/
public class WeaponUpgradeMgr: SimpleEventHandler, ContainerListener
{
    public IconConfigMgr iconConfigMgr;
    public SimpleObject elemWeapon;
    public SimpleGUIElement elemUpgradeCost;
    public SimplePushButton btnUpgrade;
    public SimpleText txtName;
    public SimpleText txtDesc;

    protected SimpleGUIContainer myContainer;
    protected int currentIndex;
    protected string characterId;

    void Start()
    {
        // Registers as the container's listener when a container is attached; the listener
        // callbacks are empty.
        myContainer = (SimpleGUIContainer)GetComponent(typeof(SimpleGUIContainer));
        if(myContainer != null)
        {
            myContainer.setContainerListener(this);
        }
    }


    public void selectionChanged(SimpleGUIContainer container)
    {
    }

    virtual protected void onSelect()
    {
    }

    public void preShowContents(SimpleGUIContainer container)
    {
    }

    public void postShowContents(SimpleGUIContainer container)
    {
    }
    public void preHideContents(SimpleGUIContainer container)
    {
    }

    public void nextWeapon()
    {
        print("next weapon");
        // Wraps to 0 past the last path; with 3 paths, index 2 goes to 0.
        currentIndex++;
        CharacterInfo charInfo = CharacterInfo.dictCharacterInfo[characterId];
        if(currentIndex >= charInfo.listUpgrades.Count)
            currentIndex = 0;
        refreshContents(characterId);
    }

    public void prevWeapon()
    {
        print("previous weapon");
        // Wraps to the last path below 0; with 3 paths, index 0 goes to 2.
        currentIndex--;
        CharacterInfo charInfo = CharacterInfo.dictCharacterInfo[characterId];
        if(currentIndex < 0)
            currentIndex = charInfo.listUpgrades.Count - 1;
        refreshContents(characterId);
    }

    public void refreshContents(string characterId)
    {
        // Make sure to load the latest in case we're in another menu and haven't reloaded
        CharacterInfo.loadCharacterInfo();

        this.characterId = characterId;
        CharacterInfo charInfo = CharacterInfo.dictCharacterInfo[characterId];
        // currentIndex is kept when the character changes, so it must be within the new
        // character's path count.
        WeaponUpgradePath currentPath = charInfo.listUpgrades[currentIndex];
        // An unlocked path shows Upgrade and its cost only while canUpgrade holds; a locked path
        // always shows Unlock and its cost.
        if(currentPath.isUnlocked())
        {
            if(currentPath.canUpgrade())
            {
                // Is upgradeable
                btnUpgrade.setLabelText("Upgrade");
                elemUpgradeCost.setLabelText(currentPath.getCurrentUpgradeCost().ToString());
                elemUpgradeCost.show();
                btnUpgrade.show();
            }
            else
            {
                // Is not upgradeable
                btnUpgrade.hide();
                elemUpgradeCost.hide();
            }
        }
        else
        {
            // Show unlock button and UI
            btnUpgrade.setLabelText("Unlock");
            btnUpgrade.show();
            elemUpgradeCost.show();
            elemUpgradeCost.setLabelText(currentPath.getCurrentUpgradeCost().ToString());
        }

        // The button carries the index shown now, and onEvent acts on the path at that index.
        btnUpgrade.elemData1 = "Upgrade";
        btnUpgrade.elemInt = currentIndex;

        // recycle just in case we're in here still with an object and
        // forgot to explicitly hide/recycle
        if(elemWeapon.myObject != null)
        {
            ObjectPoolMgr.instance.returnObject(elemWeapon.myObject);
        }
        // The pool key is Weapons/ plus the current upgrade's prefab name once the path is
        // unlocked, or the base prefab name before that.
        string weaponPrefabName = "Weapons/";
        if(currentPath.isUnlocked())
            weaponPrefabName += currentPath.getCurrentPrefabName();
        else
            weaponPrefabName += currentPath.getBasePrefabName();
        print("prefab name : " + weaponPrefabName);
        GameObject weaponPrefab = ObjectPoolMgr.instance.retrieveAutoObject(weaponPrefabName);
        elemWeapon.setObject(weaponPrefab);

        txtName.setText(currentPath.baseName);
        txtDesc.setText(currentPath.baseDesc);
    }

    public override void onEvent(SimpleGUIElement elem)
    {
        // Unlock and Upgrade presses both arrive as Upgrade; coins are spent only when canUpgrade
        // holds, and otherwise the view just refreshes.
        if(elem.elemData1 == "Upgrade")
        {
            CharacterInfo charInfo = CharacterInfo.dictCharacterInfo[characterId];
            WeaponUpgradePath currentPath = charInfo.listUpgrades[elem.elemInt];
            if(currentPath.canUpgrade())
            {
                // Is upgradeable
                if(GameConfig.instance.hasCoins(currentPath.getCurrentUpgradeCost()))
                {
                    // The cost is taken from the coin variable before the upgrade, and then the
                    // game variables are saved.
                    GameVarMgr.modifyInt(GameConfig.VAR_EVERCOINS, -currentPath.getCurrentUpgradeCost());
                    currentPath.upgrade();
                    GameVarMgr.saveGameVars();
                }
                else
                {
                    // When coins are short, the coin message is shown and the refresh is skipped.
                    SimpleGUI.instance.showOnlyElementsWithTag("GuiMessageCoins");
                    return;
                }
            }
            refreshContents(characterId);
        }
        else if(elem.elemData1 == "NextWeapon")
        {
            nextWeapon();
        }
        else if(elem.elemData1 == "PrevWeapon")
        {
            prevWeapon();
        }
    }
}
