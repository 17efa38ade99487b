/*
 * Collects game-wide fixed values: channel name strings, prefab path strings, drift and tutorial
 * numbers, and read-only text properties. Each text property fetches one localized string from
 * DocumentManager using a "Section/Key" path. The const members are plain literals. The text
 * properties do a lookup each time they are read, so they depend on DocumentManager.Instance being
 * ready.
 */
namespace Game
{
    /// <summary>
    /// Const values are copied into each using call site at compile time. Code in another assembly
    /// sees a changed value only after it is rebuilt.
    /// </summary>
    public static class GlobalConstants
    {
        #region Channels

        /// <summary>
        /// Channel names are plain strings, so any code comparing against them depends on this
        /// exact spelling and case.
        /// </summary>
        public const string ChnGame = "Game";
        public const string ChnDocs = "Docs";
        public const string ChnAnal = "Anal";

        #endregion

        #region Resource Paths

        /// <summary>
        /// These paths must match where the loading code finds the pattern prefabs. Moving or
        /// renaming an asset means changing the string here.
        /// </summary>
        public const string PatternPrefab = "Pattern/Pattern";
        public const string PatternNitroTokenPrefab = "Pattern/NitroToken";
        public const string PatternCursorPrefab = "Pattern/Cursor";
        public const string PatternDriftLaneLockPrefab = "Pattern/DriftLaneLock";

        /// <summary>
        /// The particle prefab path follows the same rule as the pattern paths: it must match the
        /// asset's location.
        /// </summary>
        public const string ParticlesCarFXPrefab = "Particles/CarFX";

        #endregion

        #region Game

        #region Drift Consts

        public const float DriftEvaluationDistance = 30f; //Expressed in cm

        public const float DriftAmplitudeMax = 4.5f; //Units of lab (for example wheel rotation) - Must match documents/AnimationCurves, the last point of the 'Drift strength'

        //http://stackoverflow.com/questions/13867325/calculating-gassian-y-values-by-passing-x-value
        public const float FishTailFrequencyTurnExit = 0.8f;

        #endregion

        #region Tutorial

        public const float TutorialTextCharDuration = 0.01f; //seconds

        #endregion

        #endregion

        #region Localized texts

        /// <summary>
        /// Each text property calls GetLocalizedString on every read and caches nothing, so it
        /// returns whatever the document manager yields at that moment. What a missing or
        /// misspelled key returns is decided by GetLocalizedString, not here.
        /// </summary>
        public static string Text_InGame_YouWon
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_YouWon"); }
        }
        public static string Text_InGame_YouLost
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_YouLost"); }
        }

        /// <summary>
        /// The key has a GameHUD_ prefix inside the InGame section, unlike its neighbours that use
        /// Game_.
        /// </summary>
        public static string Text_InGameHUD_DistanceFormat
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/GameHUD_DistanceFormat"); }
        }

        public static string Text_InGame_EffectNitro
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_EffectNitro"); }
        }
        /// <summary>
        /// Miss, Good, Great, Excellent and Perfect each read their own key. Adding a grade means a
        /// new property and a matching key in the localization data.
        /// </summary>
        public static string Text_InGame_Miss
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_Miss"); }
        }
        public static string Text_InGame_Good
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_Good"); }
        }
        public static string Text_InGame_Great
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_Great"); }
        }
        public static string Text_InGame_Excellent
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_Excellent"); }
        }
        public static string Text_InGame_Perfect
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("InGame/Game_Perfect"); }
        }

        /// <summary>
        /// Property names do not always mirror keys. This one reads
        /// MenuSelectGameMode_TournamentCompleted, so search by key when tracing a text.
        /// </summary>
        public static string Text_Menu_MessageTournamentCompleted
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuSelectGameMode_TournamentCompleted"); }
        }
        public static string Text_Menu_MessageGameCompleted
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuSelectGameMode_GameCompleted"); }
        }
        /// <summary>
        /// This key is MenuBuyFuel_WatchFormat, although the property is named
        /// FuelRefillExplanation.
        /// </summary>
        public static string Text_Menu_FuelRefillExplanation
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuBuyFuel_WatchFormat"); }
        }
        public static string Text_Menu_RequiredUpgrades
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuRequiredUpgrades"); }
        }

        /// <summary>
        /// Hours, minutes and seconds are three separate entries, so each can be worded apart.
        /// </summary>
        public static string Text_MenuBuyFuel_TimeFormat_H
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuBuyFuel_TimeFormat_H"); }
        }
        public static string Text_MenuBuyFuel_TimeFormat_M
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuBuyFuel_TimeFormat_M"); }
        }
        public static string Text_MenuBuyFuel_TimeFormat_S
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuBuyFuel_TimeFormat_S"); }
        }
        /// <summary>
        /// This is the MenuBuyFuel section's text for the full state, read from its own key.
        /// </summary>
        public static string Text_MenuBuyFuel_Full
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuBuyFuel_Full"); }
        }
        /// <summary>
        /// ON and OFF come from two keys, so a caller picks the key from the setting rather than
        /// building the text.
        /// </summary>
        public static string Text_MenuOptions_ON
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuOptions_ON"); }
        }
        public static string Text_MenuOptions_OFF
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuOptions_OFF"); }
        }
        /// <summary>
        /// The key ends in _VersionFormat; any filling in of the string happens in the caller.
        /// </summary>
        public static string Text_MenuOptions_VersionFormat
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuOptions_VersionFormat"); }
        }
        /// <summary>
        /// This reads a Menus key from the MenuSelectGameMode group, like the completion messages
        /// above.
        /// </summary>
        public static string Text_MenuSelectMode_TournamentRace
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Menus/MenuSelectGameMode_TournamentRace"); }
        }

        /// <summary>
        /// Tutorial keys keep two-digit suffixes, so a new entry must use the padded form, such as
        /// _09 and not _9.
        /// </summary>
        public static string Text_Tutorial_MenuText_01
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_01"); }
        }
        public static string Text_Tutorial_MenuText_04
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_04"); }
        }
        public static string Text_Tutorial_MenuText_05
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_05"); }
        }
        public static string Text_Tutorial_MenuText_06
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_06"); }
        }
        public static string Text_Tutorial_MenuText_07
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_07"); }
        }
        public static string Text_Tutorial_MenuText_08
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_08"); }
        }
        public static string Text_Tutorial_MenuText_09
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_09"); }
        }
        public static string Text_Tutorial_MenuText_10
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/MenuText_10"); }
        }

        /// <summary>
        /// The InGame01 series runs from _01 to _15 under the Tutorial section.
        /// </summary>
        public static string Text_Tutorial_InGame01Text_01
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_01"); }
        }
        public static string Text_Tutorial_InGame01Text_02
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_02"); }
        }
        public static string Text_Tutorial_InGame01Text_03
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_03"); }
        }
        public static string Text_Tutorial_InGame01Text_04
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_04"); }
        }
        public static string Text_Tutorial_InGame01Text_05
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_05"); }
        }
        public static string Text_Tutorial_InGame01Text_06
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_06"); }
        }
        public static string Text_Tutorial_InGame01Text_07
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_07"); }
        }
        public static string Text_Tutorial_InGame01Text_08
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_08"); }
        }
        public static string Text_Tutorial_InGame01Text_09
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_09"); }
        }
        public static string Text_Tutorial_InGame01Text_10
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_10"); }
        }
        public static string Text_Tutorial_InGame01Text_11
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_11"); }
        }
        public static string Text_Tutorial_InGame01Text_12
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_12"); }
        }
        public static string Text_Tutorial_InGame01Text_13
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_13"); }
        }
        public static string Text_Tutorial_InGame01Text_14
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_14"); }
        }
        public static string Text_Tutorial_InGame01Text_15
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame01Text_15"); }
        }
        
        /// <summary>
        /// The InGame02 series uses its own numbering, starting again at _01.
        /// </summary>
        public static string Text_Tutorial_InGame02Text_01
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame02Text_01"); }
        }
        public static string Text_Tutorial_InGame02Text_02
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame02Text_02"); }
        }
        public static string Text_Tutorial_InGame02Text_03
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Tutorial/InGame02Text_03"); }
        }

        /// <summary>
        /// The notification texts sit under a separate Notifications section of the localization
        /// data.
        /// </summary>
        public static string NotificationRelevantFuel
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Notifications/NotificationRelevantFuel"); }
        }
        public static string NotificationVisibilityD1
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Notifications/NotificationVisibilityD1"); }
        }
        public static string NotificationVisibilityD3
        {
            get { return Game.Managers.DocumentManager.Instance.GetLocalizedString("Notifications/NotificationVisibilityD3"); }
        }
        #endregion


    }
}
