namespace Scalper.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Scalper.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap yes
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("yes"))); }
        }

        internal static global::System.Drawing.Bitmap button_blank_red_10
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_blank_red_10"))); }
        }

        internal static global::System.Drawing.Bitmap button_blank_green_10
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_blank_green_10"))); }
        }

        internal static global::System.Drawing.Bitmap button_blank_gray_10
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_blank_gray_10"))); }
        }

        internal static global::System.Drawing.Bitmap button_blank_yellow_10
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_blank_yellow_10"))); }
        }

        internal static global::System.Drawing.Bitmap button_info_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_info_16"))); }
        }

        internal static global::System.Drawing.Bitmap button_turn_off_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_turn_off_16"))); }
        }

        internal static global::System.Drawing.Bitmap briefcase_01
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("briefcase_01"))); }
        }

        internal static global::System.Drawing.Bitmap text_linespacing
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("text_linespacing"))); }
        }

        internal static global::System.Drawing.Bitmap keyboard_key
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("keyboard_key"))); }
        }

        internal static global::System.Drawing.Bitmap button_settings_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_settings_16"))); }
        }

        internal static global::System.Drawing.Bitmap button_close_01
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_close_01"))); }
        }

        internal static global::System.Drawing.Bitmap button_blank_yellow_01
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button_blank_yellow_01"))); }
        }
    }
}
