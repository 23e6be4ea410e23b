/*
 * Turns XML config text into LocalConfig and RemoteConfig objects. Both parsers wrap the text in a
 * memory stream, load it as an XDocument and read child elements of the root; a missing required
 * element makes .Value throw. Remote parsing drops entries that advertise the current app. For
 * each remaining entry it picks the link for the current platform, falling back to the default
 * link.
 */
using UnityEngine;

using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CalteNo
{
    public static class ConfigParser
    {
		private const string defaultAppName = "AppNameHere";
		
		static string platformId;
		/// <summary>
		/// Computed on first read and cached; an empty result would be recomputed on every read.
		/// </summary>
		public static string PlatformId
		{
			get
			{
				if(string.IsNullOrEmpty(platformId))
				{
					platformId = GetPlatformId();
				}
				return platformId;
			}
		}
		
        public static LocalConfig ParseLocalConfig(TextAsset localConfigText)
        {
			// Deserialize text to a stream
			XElement rootElmt = GetRootElement(localConfigText.text);
		
			string appName = rootElmt.Element("applicationName").Value;
			string remoteConfigUrl = rootElmt.Element("remoteConfigUrl").Value;
			
			// Only logged: the placeholder name is still returned and later used to filter remote
			// entries.
			if(appName == defaultAppName)
			{
				Debug.LogError("Please define an app name. Look in /Assets/Config/LocalConfig.xml");
			}
			
			return new LocalConfig(appName, remoteConfigUrl);
		}

		public static RemoteConfig ParseRemoteConfig(LocalConfig localConfig, TextAsset remoteConfigTextAsset)
		{
			return ParseRemoteConfig(localConfig, remoteConfigTextAsset.text);
		}

		public static RemoteConfig ParseRemoteConfig(LocalConfig localConfig, string remoteConfigText)
		{
			// Deserialize text to a stream
			XElement rootElmt = GetRootElement(remoteConfigText);

			List<MediaElement> mediaElements = new List<MediaElement>();
			
			IEnumerable<XElement> mediaElementsElmts = rootElmt.Elements("mediaElement").Select(el => el);
			
			foreach(XElement mEl in mediaElementsElmts)
			{
				// Skip elements that advertise this app itself.
				if(mEl.Element("advName").Value == localConfig.applicationName)
				{
					continue;
				}

				// Parse the rest of the properties
				string id = mEl.Attribute("id").Value;
				
				string imageUrl = mEl.Element("imageUrl").Value;
				
				// Takes the first link whose platform attribute equals PlatformId; if none exists
				// the string cast yields null.
				string link = (string)mEl.Elements("link").Where(el => (string)el.Attribute("platform") == PlatformId).FirstOrDefault();
				
				// Use the default platform link if the platform not specified
				if(string.IsNullOrEmpty(link))
					link = (string)mEl.Elements("link").Where(el => (string)el.Attribute("platform") == "default").FirstOrDefault();
					
				// If neither a platform link nor a default link exists, link stays null and the
				// element is still added.
				MediaElement me = new MediaElement(id, imageUrl, link);
				mediaElements.Add(me);
			}
			
			return new RemoteConfig(mediaElements);
		
		}
		
		
		
		// Convert an XML string to an XElement
		private static XElement GetRootElement(string text)
		{
			Stream configText = GenerateStreamFromString(text);
	        XDocument config = XDocument.Load(configText);
			
			return config.Root;
				
		}
	
		
		// String to stream: http://stackoverflow.com/questions/1879395/c-how-to-generate-a-stream-from-a-string

		private static Stream GenerateStreamFromString(string s)
		{
		    MemoryStream stream = new MemoryStream();
		    StreamWriter writer = new StreamWriter(stream);
		    writer.Write(s);
		    writer.Flush();
		    // Rewind so XDocument.Load reads from the start; the writer is not disposed because
		    // that would close the stream.
		    stream.Position = 0;
		    return stream;
		}
		
		
		public static string GetPlatformId()
		{
			// Always returns one fixed id, so only links tagged with it or with default are ever
			// chosen.
			return "webplayer";		
		}
		
    }
}
