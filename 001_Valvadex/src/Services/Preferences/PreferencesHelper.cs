/*
 * Exposes app settings as static properties backed by keys in Xamarin.Essentials Preferences, so
 * values persist across launches and no in-memory state is kept. Getters return a default when a
 * key is missing, and several convert values on the way in and out: regions as two-letter codes,
 * locations as two doubles, alert configs as indexes into lists built by AlertPickerConfig, and
 * the Bluetooth state as enum text. A few properties are computed from others instead of being
 * stored, and the deep-link getter consumes the value it reads.
 */
using Valvadex.Services.Alert.Configs;
using nexus.protocols.ble;
using System;
using System.Globalization;
using Xamarin.Essentials;

namespace Valvadex.Services.Preferences
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class PreferencesHelper
    {
        #region 基本操作
        /// <summary>
        /// The region is stored as its two-letter ISO code, for example "US", and a missing key
        /// reads as null. A stored code is turned back into a RegionInfo, which throws if the text
        /// is not a valid region name.
        /// </summary>
        public static RegionInfo RegionInfo
        {
            get 
            {
                var iso = Preferences.Get("Country", null);
                return iso != null ? new RegionInfo(iso) : null;
            }
            set => Preferences.Set("Country", value?.TwoLetterISORegionName);
        }
        #region ************************** 位置資訊 **************************
        /// <summary>
        /// Latitude and longitude are kept under separate keys. The getter and setter must use
        /// identical key strings, including "CurrnetLongitude", or the saved longitude is never
        /// found and the default is returned. The setter needs a non-null Location.
        /// </summary>
        public static Location CurrentLocation
        {
            get
            {
                double latitude = Preferences.Get("CurrentLatitude", 37.785834); // 預設位置舊金山
                double longitude = Preferences.Get("CurrnetLongitude", -122.406417); // 預設位置舊金山
                return new Location(latitude, longitude);
            }
            set 
            { 
                Preferences.Set("CurrentLatitude", value.Latitude);
                Preferences.Set("CurrnetLongitude", value.Longitude);
            }
        }
        #endregion


        public static bool IsOutdoor
        {
            get => Preferences.Get("IsOutdoor", true);
            set => Preferences.Set("IsOutdoor", value);
        }
        public static bool IsFirstRun
        {
            get => Preferences.Get("IsFirstRun", true);
            set => Preferences.Set("IsFirstRun", value);
        }
        public static bool IsFirstLogin
        {
            get => Preferences.Get("IsFirstLogin", true);
            set => Preferences.Set("IsFirstLogin", value);
        }
        public static bool IsMetric
        {
            get => Preferences.Get("IsMetric", true);
            set => Preferences.Set("IsMetric", value);
        }
        public static bool IsChina
        {
            get => Preferences.Get("IsChina", false);
            set => Preferences.Set("IsChina", value);
        }
        public static bool IsDark
        {
            get => Preferences.Get("IsDark", false);
            set => Preferences.Set("IsDark", value);
        }


        #region 提醒
        public static AlertPickerConfig HeadAngleConfig
        {
            get
            {
                var sensitiveIndex = Preferences.Get("AlertConfig.HeadAngle", 1);
                // Only the upper end is clamped, so a stored index above 1 reads as 1; for
                // example, 3 becomes 1. The setter stores the config's Index, so a round trip
                // returns the same entry only if Index equals its position in the list.
                sensitiveIndex = sensitiveIndex > 1 ? 1 : sensitiveIndex;
                return AlertPickerConfig.MakeHeadAngleConfigs()[sensitiveIndex];
            }
            set => Preferences.Set("AlertConfig.HeadAngle", value.Index);
        }
        public static AlertPickerConfig VerticalOscillationConfig
        {
            get
            {
                var sensitiveIndex = Preferences.Get("AlertConfig.VerticalOscillation", 1);
                // This uses the same clamp as HeadAngleConfig: stored indexes above 1 read as 1.
                sensitiveIndex = sensitiveIndex > 1 ? 1 : sensitiveIndex;
                return AlertPickerConfig.MakeVerticalOscillationConfigs()[sensitiveIndex];
            }
            set => Preferences.Set("AlertConfig.VerticalOscillation", value.Index);
        }
        public static AlertPickerConfig StepWidthConfig
        {
            get
            {
                var sensitiveIndex = Preferences.Get("AlertConfig.StepWidth", 1);
                // This uses the same clamp: stored indexes above 1 read as 1.
                sensitiveIndex = sensitiveIndex > 1 ? 1 : sensitiveIndex;
                return AlertPickerConfig.MakeStepWidthConfigs()[sensitiveIndex];
            }
            set => Preferences.Set("AlertConfig.StepWidth", value.Index);
        }
        public static AlertPickerConfig ShockConfig
        {
            get
            {
                var sensitiveIndex = Preferences.Get("AlertConfig.Shock", 1);
                // This uses the same clamp: stored indexes above 1 read as 1.
                sensitiveIndex = sensitiveIndex > 1 ? 1 : sensitiveIndex;
                return AlertPickerConfig.MakeShockConfigs()[sensitiveIndex];
            }
            set => Preferences.Set("AlertConfig.Shock", value.Index);
        }
        public static AlertPickerConfig SymmetryConfig
        {
            get
            {
                var sensitiveIndex = Preferences.Get("AlertConfig.Symmetry", 1);
                // This uses the same clamp: stored indexes above 1 read as 1.
                sensitiveIndex = sensitiveIndex > 1 ? 1 : sensitiveIndex;
                return AlertPickerConfig.MakeSymmetryConfigs()[sensitiveIndex];
            }
            set => Preferences.Set("AlertConfig.Symmetry", value.Index);
        }
        public static AlertPickerConfig CadenceConfig
        {
            get
            {
                var index = Preferences.Get("AlertConfig.Cadence", 0);
                // Cadence has a wider range and a default of 0. Indexes above 8 read as 8, so a
                // stored 12 returns entry 8, the ninth config.
                index = index > 8 ? 8 : index;
                return AlertPickerConfig.MakeCadenceConfigs()[index];
            }
            set => Preferences.Set("AlertConfig.Cadence", value.Index);
        }
        public static bool CadenceAlertEnabled
        {
            // Keys built with nameof follow the property name, so renaming one of these properties
            // reads from a new key and drops the stored choice back to its default.
            get => Preferences.Get(nameof(CadenceAlertEnabled), true);
            set => Preferences.Set(nameof(CadenceAlertEnabled), value);
        }
        public static bool HeadAngleAlertEnabled
        {
            get => Preferences.Get(nameof(HeadAngleAlertEnabled), true);
            set => Preferences.Set(nameof(HeadAngleAlertEnabled), value);
        }
        public static bool StepWidthAlertEnabled
        {
            get => Preferences.Get(nameof(StepWidthAlertEnabled), true);
            set => Preferences.Set(nameof(StepWidthAlertEnabled), value);
        }
        public static bool ShockAlertEnabled
        {
            get => Preferences.Get(nameof(ShockAlertEnabled), true);
            set => Preferences.Set(nameof(ShockAlertEnabled), value);
        }
        public static bool SymmetryAlertEnabled
        {
            get => Preferences.Get(nameof(SymmetryAlertEnabled), true);
            set => Preferences.Set(nameof(SymmetryAlertEnabled), value);
        }
        public static bool VerticalOscillationAlertEnabled
        {
            get => Preferences.Get(nameof(VerticalOscillationAlertEnabled), true);
            set => Preferences.Set(nameof(VerticalOscillationAlertEnabled), value);
        }
        public static bool PaceAlertEnabled
        {
            get => SlowestPaceAlertEnabled || FastestPaceAlertEnabled;
        }
        public static bool SlowestPaceAlertEnabled
        {
            get => false;
            set => Preferences.Set(nameof(SlowestPaceAlertEnabled), value);
        }
        public static bool FastestPaceAlertEnabled
        {
            get => false;
            set => Preferences.Set(nameof(FastestPaceAlertEnabled), value);
        }
        public static double SlowestPaceAlertValue
        {
            // The pace thresholds read as 1.666 and 5.555 until a value is stored. No range check
            // is done, so any stored double is returned as is.
            get => Preferences.Get(nameof(SlowestPaceAlertValue), 1.666);
            set => Preferences.Set(nameof(SlowestPaceAlertValue), value);
        }
        public static double FastestPaceAlertValue
        {
            get => Preferences.Get(nameof(FastestPaceAlertValue), 5.555);
            set => Preferences.Set(nameof(FastestPaceAlertValue), value);
        }
        public static int MilestoneType
        {
            // The default applies only while no MilestoneType is stored: it is 1 when metric and 2
            // otherwise. Once a value is set, changing IsMetric no longer affects it.
            get => Preferences.Get(nameof(MilestoneType), IsMetric ? 1 : 2); // 前次有選擇的部分
            set => Preferences.Set(nameof(MilestoneType), value);
        }
        public static int MilestoneValue
        {
            // The default here is 0 for metric and 2 otherwise, taken from IsMetric at the moment
            // of the call.
            get => Preferences.Get(nameof(MilestoneValue), IsMetric ? 0 : 2); // 前次有選擇的部分
            set => Preferences.Set(nameof(MilestoneValue), value);
        }
        public static bool VoiceFeedbackEnabled
        {
            // Voice feedback counts as on if any alert switch is on, including the pace one. It
            // has no key and cannot be set.
            get => HeadAngleAlertEnabled || VerticalOscillationAlertEnabled ||
                   StepWidthAlertEnabled || ShockAlertEnabled || SymmetryAlertEnabled ||
                   CadenceAlertEnabled || PaceAlertEnabled;
        }
        #endregion
        public static Uri DeepLink
        {
            get
            {
                var uri = Preferences.Get(nameof(DeepLink), null);
                // The key is removed before the value is returned, so a deep link is handed out
                // once and a second read gives null until the setter stores a new one.
                Preferences.Remove(nameof(DeepLink));
                return uri != null ? new Uri(uri) : null;
            }
            // The setter needs a non-null absolute Uri because it stores the AbsoluteUri text.
            set => Preferences.Set(nameof(DeepLink), value.AbsoluteUri);
        }

        #region ************* Bluetooth *************
        public static EnabledDisabledState BleAdapterState
        {
            get
            {
                var state = Preferences.Get("BleAdapterState", null);
                // Only a missing key gives Unknown.
                if (state == null)
                {
                    return EnabledDisabledState.Unknown;
                }

                // The stored text comes from the enum's ToString. "Enabling" reads back as
                // Enabled, and any text not listed, such as a stored "Unknown", falls through to
                // Disabled.
                switch (state)
                {
                    case "Enabled":
                    case "Enabling":
                        return EnabledDisabledState.Enabled;
                    case "Disabling":
                        return EnabledDisabledState.Disabling;
                    default:
                        return EnabledDisabledState.Disabled;
                }
            }
            set => Preferences.Set("BleAdapterState", value.ToString());
        }
        #endregion

        #region ************* Notice ***************

        public static long LastNoticeCreatedAt
        {
            // When nothing is stored this reads as 1L; otherwise the stored long is returned
            // unchanged.
            get => Preferences.Get(nameof(LastNoticeCreatedAt), 1L);
            set => Preferences.Set(nameof(LastNoticeCreatedAt), value);
        }
        public static bool IsNewNoticeExist
        {
            get => Preferences.Get(nameof(IsNewNoticeExist), false);
            set => Preferences.Set(nameof(IsNewNoticeExist), value);
        }
        #endregion

        #region ValvadexApi

        public static string Token
        {
            // Token, Host and HostingRegion read as null until they are set, so callers must
            // handle a missing value before using them.
            get => Preferences.Get(nameof(Token), null);
            set => Preferences.Set(nameof(Token), value);
        }
 
        public static bool IsTempSigned
        {
            get => Preferences.Get(nameof(IsTempSigned), false);
            set => Preferences.Set(nameof(IsTempSigned), value);
        }
        public static string Host
        {
            get => Preferences.Get(nameof(Host), null);
            set => Preferences.Set(nameof(Host), value);
        }
        public static string HostingRegion
        {
            get => Preferences.Get(nameof(HostingRegion), null);
            set => Preferences.Set(nameof(HostingRegion), value);
        }
        #endregion
        #endregion
    }
}
