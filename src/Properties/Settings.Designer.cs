namespace ICalc.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WindowWidth
        {
            get
            {
                return ((int)(this["WindowWidth"]));
            }
            set
            {
                this["WindowWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WindowHeight
        {
            get
            {
                return ((int)(this["WindowHeight"]));
            }
            set
            {
                this["WindowHeight"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WindowPosX
        {
            get
            {
                return ((int)(this["WindowPosX"]));
            }
            set
            {
                this["WindowPosX"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WindowPosY
        {
            get
            {
                return ((int)(this["WindowPosY"]));
            }
            set
            {
                this["WindowPosY"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WindowState
        {
            get
            {
                return ((string)(this["WindowState"]));
            }
            set
            {
                this["WindowState"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WindowSplitterDistance
        {
            get
            {
                return ((int)(this["WindowSplitterDistance"]));
            }
            set
            {
                this["WindowSplitterDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ISO Codes")]
        public string ChannelListType
        {
            get
            {
                return ((string)(this["ChannelListType"]));
            }
            set
            {
                this["ChannelListType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection MRUfiles
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["MRUfiles"]));
            }
            set
            {
                this["MRUfiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IARV
        {
            get
            {
                return ((string)(this["IARV"]));
            }
            set
            {
                this["IARV"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("32767")]
        public double t0
        {
            get
            {
                return ((double)(this["t0"]));
            }
            set
            {
                this["t0"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("32767")]
        public double t1
        {
            get
            {
                return ((double)(this["t1"]));
            }
            set
            {
                this["t1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoFilter
        {
            get
            {
                return ((bool)(this["AutoFilter"]));
            }
            set
            {
                this["AutoFilter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoZero
        {
            get
            {
                return ((bool)(this["AutoZero"]));
            }
            set
            {
                this["AutoZero"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoConvMetric
        {
            get
            {
                return ((bool)(this["AutoConvMetric"]));
            }
            set
            {
                this["AutoConvMetric"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Butterworth")]
        public string FilterStd
        {
            get
            {
                return ((string)(this["FilterStd"]));
            }
            set
            {
                this["FilterStd"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BaseLineShift
        {
            get
            {
                return ((bool)(this["BaseLineShift"]));
            }
            set
            {
                this["BaseLineShift"] = value;
            }
        }
    }
}
