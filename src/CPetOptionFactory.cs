/*
 * Turns an option type from the enum into a new instance of the matching subclass. Code that rolls
 * a type at random, such as the pet generator, therefore gets a ready-made option object in one
 * call.
 */
using UnityEngine;

public class CPetOptionFactory
{
    public CPetOptionFactory()
    {
    }

    /// <summary>
    /// Each call returns a fresh object. The theme argument is read only for THEME and defaults to
    /// -1.
    /// </summary>
    public static CPetOptionBase Create(CPetOptionBase.ePetOption type, int theme = -1)
    {
        switch (type)
        {
            case CPetOptionBase.ePetOption.AGILITY:
                return new CPetAgility();
            case CPetOptionBase.ePetOption.AGILITYMAX:
                return new CPetAgilityMax();
            case CPetOptionBase.ePetOption.DAMAGERATE:
                return new CPetAttack();
            case CPetOptionBase.ePetOption.BLOCK:
                return new CPetBlock();
            case CPetOptionBase.ePetOption.BLOCKEFFECT:
                return new CPetBlockEffect();
            case CPetOptionBase.ePetOption.BLOCKMAX:
                return new CPetBlockMax();
            case CPetOptionBase.ePetOption.BLOODSUCKING:
                return new CPetBloodSucking();
            case CPetOptionBase.ePetOption.CRIDAMAGE:
                return new CPetCriDamage();
            case CPetOptionBase.ePetOption.CRIMAX:
                return new CPetCriMax();
            case CPetOptionBase.ePetOption.CRICHANCE:
                return new CPetCritical();
            case CPetOptionBase.ePetOption.DEFENCERATE:
                return new CPetDefence();
            case CPetOptionBase.ePetOption.GOLDCHANCE:
                return new CPetGoldChance();
            case CPetOptionBase.ePetOption.HEALTHRATE:
                return new CPetHealth();
            case CPetOptionBase.ePetOption.MOBWEAK:
                return new CPetMobWeak();
            case CPetOptionBase.ePetOption.SPEED:
                return new CPetSpeed();
            case CPetOptionBase.ePetOption.SPEEDMAX:
                return new CPetSpeedMax();
            case CPetOptionBase.ePetOption.SUPERAGILITYMAX:
                return new CPetSuperAgilityMax();
            case CPetOptionBase.ePetOption.SUPERBLOCKMAX:
                return new CPetSuperBlockMax();
            case CPetOptionBase.ePetOption.SUPERCIRMAX:
                return new CPetSuperCriMax();
            case CPetOptionBase.ePetOption.SUPERMOBWEAK:
                return new CPetSuperMobWeak();
            // This is the only case that passes the theme argument on, and it becomes the option's
            // stored value.
            case CPetOptionBase.ePetOption.THEME:
                return new CPetTheme(theme);
            case CPetOptionBase.ePetOption.THORNS:
                return new CPetThorns();
            case CPetOptionBase.ePetOption.AUTOBREAK:
                return new CPetAutoBreak();
            // NONE, MAX and any other value without a case return null.
            default:
                return null;
        }
    }
}
