/*
 * Immutable pair read from the local config: the app name used to filter remote entries, and the
 * remote URL.
 */
namespace CalteNo
{
    public class LocalConfig
    {
        public readonly string applicationName;
		public readonly string remoteConfigUrl;

		public LocalConfig(string applicationName, string remoteConfigUrl)
        {
			this.applicationName = applicationName;
			this.remoteConfigUrl = remoteConfigUrl;
			
		}
    }
}
