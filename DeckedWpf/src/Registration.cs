using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeckedWpf {
    /// <summary>
    /// The program's two products, the app and Card Cam, each with its product key, and the app's
    /// version and update check.
    /// </summary>
    public class Registration {
        public static Registration Instance { get; } = new Registration();

        /// <summary>
        /// Gives the newest version of the app, as "Major.Minor" text.
        /// </summary>
        private const string LatestVersionUrl = "https://updates.example/latest-version";
        private static readonly HttpClient http = new HttpClient();

        public ProductKey Local { get; } = new ProductKey("app", "Register_Name", "Register_Key");
        public ProductKey CardCam { get; } = new ProductKey("cardcam", "Register_CC_Name", "Register_CC_Key");

        public static string Version => DeckedVersion.VERSION_STRING;

        /// <summary>
        /// Has the registration service confirm the stored keys again, in the background.
        /// </summary>
        public static void StartVerifyBkg() {
            Task.Run(async () => {
                foreach (ProductKey key in new[] { Instance.Local, Instance.CardCam }) {
                    try {
                        await key.VerifyStoredAsync();
                    } catch (Exception e) {
                        AppUtils.Log("Registration check failed: " + e.Message);
                    }
                }
            });
        }

        /// <summary>
        /// True when the update address offers a newer version than this one.
        /// </summary>
        public static async Task<bool> CheckForUpdates() {
            string latest = (await http.GetStringAsync(LatestVersionUrl)).Trim();
            return System.Version.Parse(latest) > System.Version.Parse(Version);
        }
    }
}
