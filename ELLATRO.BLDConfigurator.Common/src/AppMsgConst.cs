namespace ELLATRO.BLDConfigurator.Common
{
    /// <summary>
    /// Keys of message texts in the language files; each value is its own name, except for the
    /// three that the window also shows as they are, whose values are their English texts.
    /// </summary>
    public static class AppMsgConst
    {
        public const string MSG_DOWNLOAD_WARNING_ERROR = "MSG_DOWNLOAD_WARNING_ERROR";
        public const string MSG_ER = "MSG_ER";
        public const string MSG_ER_TITLE = "MSG_ER_TITLE";
        public const string MSG_ER_TRANS = "MSG_ER_TRANS";
        public const string MSG_LOADDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER_TITLE = "MSG_LOADDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER_TITLE";
        public const string MSG_NO_BUFFER_VALUE = "The file holds no configuration data.";
        public const string MSG_OPENFILE_WARNING_ERROR = "Open File Error: ";
        public const string MSG_OPENFILE_WARNING_NOT_EXIST = "MSG_OPENFILE_WARNING_NOT_EXIST";
        public const string MSG_PE_VALUE = "MSG_PE_VALUE";
        public const string MSG_PE_VALUE_TITLE = "MSG_PE_VALUE_TITLE";
        public const string MSG_SAVEDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER = "MSG_SAVEDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER";
        public const string MSG_SAVEDATA_WARNING_EXCEPTION = "Writing the configuration failed: ";
        public const string MSG_SAVEDATA_WARNING_NO_DATA_UPDATED = "MSG_SAVEDATA_WARNING_NO_DATA_UPDATED";
        public const string MSG_SAVEDATA_WARNING_PLEASE_CORRECT_ERROR = "MSG_SAVEDATA_WARNING_PLEASE_CORRECT_ERROR";
        public const string MSG_SAVEDATA_WARNING_PRINT_ERROR = "MSG_SAVEDATA_WARNING_PRINT_ERROR";
        public const string MSG_SAVEDATA_WARNING_TITLE = "MSG_SAVEDATA_WARNING_TITLE";
    }
}
