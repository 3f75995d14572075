/*
 * Holds shared game tuning numbers as public static fields, which any code can reassign at run
 * time. CCameraManager multiplies its position by the movement fractions, so the layer set to 0.2
 * moves a fifth as far as the main camera. The front layer, set to 1.2, moves further than the
 * main one.
 */
using UnityEngine;

public class CConstValues
{
    public static string VERSION = "1.1.4.3";
    /// <summary>
    /// These four fractions feed both the per array and CalCamerasPos in CCameraManager.
    /// </summary>
    public static float BGBMovePer = 0.2f;
    public static float BGMovePer = 0.5f;
    public static float BGFMovePer = 0.7f;
    public static float ObjectScale = 0.8f;
    public static float FrontMovePer = 1.2f;
    public static int EquipItemDefaultCount = 20;
    public static int EquipItemCountPerLevel = 10;
    public static int EquipItemMaxLevel = 5;
    public static int ArtiDefalutCount = 10;
    public static int ArtiCountPerLevel = 3;
    public static int ArtiMaxLevel = 20;
    public static int PetDefalutCount = 20;
    public static int PerCountPerLevel = 5;
    public static int PetMaxLevel = 5;
    public static int MaxPetUpgradeNum = 5;
    public static int FellowDefaultCount = 20;
    public static int FellowCountPerLevel = 5;
    public static int FellowMaxLevel = 5;

    public static int BoxDefaultCount = 7;
    public static int BoxPerLevel = 9;
    public static int BoxMaxLevel = 5;
    public static int TorchRange = 200;
    public static int GearMaxUgradenum = 20;
    public static int CountForChangeTheme = 10;

    public static int UniqueChance = 50;
    public static int EpicChance = 200;
    public static int RareChance = 2000;

    public static int MaxCoolTime = 80;

}
