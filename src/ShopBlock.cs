/*
 * Builds a shop's stock of six item IDs drawn from Stage.a.AddItemID and, when the block is
 * attacked, opens the shop with that stock and clears the attacker's target.
 */
using System.Collections.Generic;

/// <summary>
/// Shop block in Stage
/// </summary>
public class ShopBlock : Block {
    public List<int> list = new List<int>();

    public bool CheckSameItemID(int _id) {
        foreach (int id in list) {
            if (id == _id)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Initialization
    /// </summary>
    public void InitShop() {
        int temp;
        int j = 0;
        for (int i = 0; i < 6; ++i) {
            do {
                // Slots 0 to 3 pass 99 and slots 4 and 5 pass 2.
                temp = Stage.a.AddItemID(i < 4 ? 99 : 2);
            } while (CheckSameItemID(temp) && j++ < 10);
            list.Add(temp);
            j = 0;
        }
    }
    public override bool AttackedBy(Character attacker, Projectile projectile = null) {
        Shop.a.EnterShop(list);
        attacker.target = null;
        return true;
    }
}
