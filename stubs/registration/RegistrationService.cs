// Stand-in for the online registration (licence) service, which isn't rebuilt: it refuses every
// name and key, so no product is ever registered with it.
using System.Threading.Tasks;

namespace DeckedWpf {
    public static class RegistrationService {
        /// <summary>
        /// Whether the service confirms the key of a product for a name on this machine.
        /// </summary>
        public static Task<bool> ConfirmAsync(string product, string name, string key, string machineCode) {
            return Task.FromResult(false);
        }
    }
}
