using System;
using System.Threading.Tasks;

namespace DeckedWpf {
    /// <summary>
    /// The key of one product. It is valid only once the registration service has confirmed its
    /// name and key for this machine; the name and key are kept in MyConfig.
    /// </summary>
    public class ProductKey {
        private readonly string mProduct, mNameSetting, mKeySetting;

        public ProductKey(string product, string nameSetting, string keySetting) {
            mProduct = product;
            mNameSetting = nameSetting;
            mKeySetting = keySetting;
        }

        public string RegName => MyConfig.Instance[mNameSetting] ?? "";

        public bool IsValid { get; private set; }

        /// <summary>
        /// Throws when the service does not confirm the key.
        /// </summary>
        public async Task RegisterKeyOnline(string name, string key) {
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(key)) {
                throw new ArgumentException("Please enter the name and the key.");
            }
            if (!await RegistrationService.ConfirmAsync(mProduct, name.Trim(), key.Trim(), security.MachineCodeGen.getMachineCode())) {
                throw new InvalidOperationException("The registration service did not accept this key.");
            }
            MyConfig.Instance[mNameSetting] = name.Trim();
            MyConfig.Instance[mKeySetting] = key.Trim();
            IsValid = true;
        }

        /// <summary>
        /// The stored name and key, confirmed again.
        /// </summary>
        public async Task VerifyStoredAsync() {
            string name = MyConfig.Instance[mNameSetting], key = MyConfig.Instance[mKeySetting];
            IsValid = !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(key) &&
                      await RegistrationService.ConfirmAsync(mProduct, name, key, security.MachineCodeGen.getMachineCode());
        }
    }
}
