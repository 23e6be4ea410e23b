/*
 * ConfigServer is a class fixture for ConfigTests: it is built once before their tests and
 * disposed after them. It reads the remote config URL from the LocalConfig resource and walks up
 * from the test output folder to the first one that holds stubs. There it serves stubs/remote with
 * python3's http.server on that URL's host and port. ConfigTests then check that the social links
 * do nothing before the config arrives and open the served links after.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using CalteNo;
using UnityEngine;
using Xunit;

/// <summary>Serves stubs/remote, the config server stand-in, where LocalConfig points.</summary>
public sealed class ConfigServer : IDisposable
{
	readonly Process server;

	public ConfigServer() {
		Uri address = new Uri(ConfigParser.ParseLocalConfig(Resources.Load<TextAsset>("LocalConfig")).remoteConfigUrl);
		string folder = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(folder, "stubs"))) folder = Path.GetDirectoryName(folder);
		server = Process.Start(new ProcessStartInfo("python3", string.Format("-m http.server {0} --bind {1} --directory {2}", address.Port, address.Host, Path.Combine(folder, "stubs", "remote"))) { RedirectStandardError = true });
		// The server is ready when a TCP connect succeeds; the loop tries up to 100 times, 100 ms
		// apart, about 10 s in all.
		for (int i = 0; i < 100; i++) {
			try { new TcpClient(address.Host, address.Port).Dispose(); return; }
			catch (SocketException) { Thread.Sleep(100); }
		}
	}

	/// <summary>
	/// Kill stops the server once the fixture is disposed.
	/// </summary>
	public void Dispose() { server.Kill(); }
}

/// <summary>Jobs 17 and 18: the remote config and the social links.</summary>
public class ConfigTests : GameTest, IClassFixture<ConfigServer>
{
	[Fact]
	public void SocialClicksOpenTheConfigsLinksOnceItHasLoaded() {
		Play(1);
		// After one frame the config has not loaded yet, so clicks open no URL and the popup stays
		// hidden; one more frame brings it in.
		Host.Run(Host.FrameTime);
		SocialMediaUIController social = Find<SocialMediaUIController>();
		social.OnClick_Facebook();
		social.OnClick_HippoPopup();
		Assert.DoesNotContain(log, l => l.StartsWith("OpenURL"));
		Assert.Null(Label("Lbl_Popup"));
		Host.Run(Host.FrameTime);
		social.OnClick_Facebook();
		social.OnClick_Twitter();
		social.OnClick_Hippo();
		Assert.Equal(new[] { "OpenURL http://facebook.example/studio", "OpenURL http://twitter.example/studio", "OpenURL http://www.studio.example/web" },
			log.Where(l => l.StartsWith("OpenURL")));
		social.OnClick_HippoPopup();
		Host.Run(Host.FrameTime);
		Assert.Equal("Promo", Label("Lbl_Popup"));
		Assert.NotNull(social.HippoPopup.GetComponent<UITexture>().mainTexture);
		social.OnClick_CloseHippoPopup();
		Assert.Null(Label("Lbl_Popup"));
		social.SocialMessage = "Look at me";
		social.OnClick_TwitterPost();
		// The tweet text is form-encoded, so the space becomes +, and the link is percent-encoded,
		// so ':' becomes %3A and '/' becomes %2F.
		Assert.Equal("OpenURL https://twitter.com/intent/tweet?text=Look+at+me&url=http%3A%2F%2Fstudio.example%2F", log.Last());
	}

	[Fact]
	public void ConfigLoaderTestLogsThisPlatformsOrTheDefaultLinkAndSkipsThisApp() {
		Play(0);
		Host.Run(Host.FrameTime);
		Assert.Contains(log, l => l.StartsWith("Local config: StalkClimber, remote config at http://"));
		// Exactly these three media elements must be logged, in this order.
		Assert.Equal(new[] {
			"Media element: ObdeViaBanner, link http://www.studio.example/web",
			"Media element: FacebookLink, link http://facebook.example/studio",
			"Media element: TwitterLink, link http://twitter.example/studio" }, log.Where(l => l.StartsWith("Media element")));
	}
}
