/*
 * Lists the interface sounds and maps each one to a Resources path and a playback volume, which
 * Sound looks up when a sound is first played.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Sound uses these values as list indexes, so they must stay contiguous from zero, which the
/// default numbering keeps. Each value also needs an entry in AssetNames, because a missing key
/// makes the dictionary lookup throw.
/// </summary>
public enum eSound
{
    None,
    GuiButton,
    GuiButtonFormward,
    GuiButtonBack,
    GuiButtonAction,
    MainButtonSelect,
    MainMenuClose,
    MainMenuOpen,
    Select,
    SlideMenuClose,
    SlideMenuOpen,
    Type1,
    Type2,
    Type3,
    Type4,
}

[Serializable]
public class SoundData
{
    public string sAssetPath;   // Resources folder
    /// <summary>
    /// Volume scale passed to PlayOneShot or assigned to AudioSource.volume; every entry below uses
    /// full volume, 1.0.
    /// </summary>
    public float fVolume;

    public SoundData(string inPath, float inVolume)
    {
        sAssetPath = inPath;
        fVolume = inVolume;
    }
}

public class SoundAssets
{
    /// <summary>
    /// None maps to an empty path, which Sound treats as having no clip. The paths are relative to
    /// a Resources folder and carry no file extension.
    /// </summary>
    public static Dictionary<eSound, SoundData> AssetNames = new Dictionary<eSound, SoundData>()
    {
        {eSound.None,               new SoundData(string.Empty,                         1.0f)},
        {eSound.GuiButton,          new SoundData("Sounds/Temp/gui_normal",             1.0f)},
        {eSound.GuiButtonFormward,  new SoundData("Sounds/Temp/gui_next",               1.0f)},
        {eSound.GuiButtonBack,      new SoundData("Sounds/Temp/gui_back",               1.0f)},
        {eSound.GuiButtonAction,    new SoundData("Sounds/Temp/gui_action",             1.0f)},
        {eSound.MainButtonSelect,   new SoundData("Sounds/main_button_select",          1.0f)},
        {eSound.MainMenuClose,      new SoundData("Sounds/main_menu_close",             1.0f)},
        {eSound.MainMenuOpen,       new SoundData("Sounds/main_menu_open",              1.0f)},
        {eSound.Select,             new SoundData("Sounds/select",                      1.0f)},
        {eSound.SlideMenuClose,     new SoundData("Sounds/slide_menu_close",            1.0f)},
        {eSound.SlideMenuOpen,      new SoundData("Sounds/slide_menu_open",             1.0f)},
        {eSound.Type1,              new SoundData("Sounds/type1",                       1.0f)},
        {eSound.Type2,              new SoundData("Sounds/type2",                       1.0f)},
        {eSound.Type3,              new SoundData("Sounds/type3",                       1.0f)},
        {eSound.Type4,              new SoundData("Sounds/type4",                       1.0f)},
    };
}
