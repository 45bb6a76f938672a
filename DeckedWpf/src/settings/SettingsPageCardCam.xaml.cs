/*
 * Settings page whose two bound properties read and write card-camera values on the shared
 * MyConfig instance. Every set writes the new value and saves the whole configuration at once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DeckedWpf.settings
{ 
    public partial class SettingsPageCardCam : System.Windows.Controls.UserControl
    {
        public SettingsPageCardCam()
        {
            InitializeComponent();
        }

        //binding slider
        public double CardCamDupeDelay { 
            get { return MyConfig.Instance.CardCam_DupeDelay; } 
            set { 
                MyConfig.Instance.CardCam_DupeDelay = value; 
                MyConfig.Instance.Save(); 
            } 
        }

        /// <summary>
        /// Same pattern as the delay: each change is saved immediately.
        /// </summary>
        public int CardCamThreadValue {
            get { return MyConfig.Instance.CardCam_ThreadValue; }
            set {
                MyConfig.Instance.CardCam_ThreadValue = value;
                MyConfig.Instance.Save();
            }
        }
    }
}
