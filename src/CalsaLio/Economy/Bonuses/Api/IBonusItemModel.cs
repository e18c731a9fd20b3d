/*
 * Bonus item contract: Init, fetch the bonus data, collect the item, and check whether an item id
 * belongs to the bonus.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IBonusItemModel
    {
        void Init();
        IBonusData GetBonusData();
        void CollectItem();
        bool IsItemInBonus(CustomizationID id);
    }
}
