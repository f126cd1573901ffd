namespace ELLATRO.BLDConfigurator.Common
{
    /// <summary>
    /// Keys of the printed report's labels in the language files; each value is its own name.
    /// </summary>
    public static class PrintInfoConst
    {
        public const string C_PRODUCT_VERSION = "C_PRODUCT_VERSION";
        public const string C_SAVE_DATE = "C_SAVE_DATE";
        public const string C_APPLICATION_VERSION = "C_APPLICATION_VERSION";
        public const string C_DRIVER_VERSION = "C_DRIVER_VERSION";
        public const string C_DRIVER_ID = "C_DRIVER_ID";
    }
}
