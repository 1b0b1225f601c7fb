namespace CPPCLRResourceProvider
{
    /// <summary>
    /// Registry names and installer ids shared with the product's installer.
    /// </summary>
    public static class CPPDefines
    {
        // Under HKEY_CURRENT_USER. Its subkey "Notification Manager" holds the DWORDs
        // DisableNotificationManager, DisableMessages and DisableUpdates.
        public const string CLR_REG_KEY_POLICY_ALL_VERSIONS = "Software\\Policies\\TALDETEC";

        // Under HKEY_LOCAL_MACHINE. The value names the per-user folder under %APPDATA%.
        public const string CLR_REG_KEY_GLOBAL = "SOFTWARE\\TALDETEC";
        public const string CLR_REG_VALUE_APPDATADIRUSER = "AppDataDirUser";

        // The Windows Installer component that installs Notification Manager. Its clients are
        // the products that carry it.
        public const string CLR_NOTIFICATION_MANAGER_COMPONENT_ID = "{B61613AD-57C8-4BAF-A135-902B38CC2F01}";
    }
}
