using System;
using UnityEngine;




namespace EVDANO.Hsp{
    /// <summary>
	/// This is a class for controlling the HSP SDK for Unity set.
	///
	/// @image html HSP_ImageMac_PlatformFunction_ObjectName.png
    /// </summary>
    public class HSPUnityPlugin
    {
        /// Sets the object name that PlatformFunction will be returned.
        /// Please assing valid object name.
        public static string ObjectName { get; set; }

        /// <summary>
        /// This method returns the version of HSP SDK for Unity.
        /// Current version is @b 2.34.2.
        /// </summary>
        public static string Version { get { return "2.34.2"; } }

        /// Indicates the game number in NELO2.
        public static int GameNo { get; set; }


        /// Indicates the game id
        /// ex) 900-1-1
        public static string GameId { get; set; }

        /// Indicates the game version
        /// ex) 1.0.0
        public static string GameVersion { get; set; }

        /// Specifies the launch zone.
        public static HSPLaunchingZoneType LaunchingZone { get; set; }

        /// Sets the mode for log output.
        public static LogLevelType LogLevel { get { return HSPLog.LogLevel; } set { HSPLog.LogLevel = value; } }

        /// Sets whether to use the default version check UI (default value: "false")
        public static bool UseUiForVersionCheck { get; set; }

        /// Sets whether to use default welcome message UI (default value: "false")
        public static bool UseUiForWelcomeMessage { get; set; }

        /// Sets whether to use the default maintenance check UI (default value: "false")
        public static bool UseUiForMaintenance { get; set; }
    }
}
