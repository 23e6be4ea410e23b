/*
 * Holds parsed media elements and looks them up by id, returning the first match or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CalteNo
{
	[Serializable()]
	public class RemoteConfig
	{
		public readonly List<MediaElement> mediaElements;

		public RemoteConfig(List<MediaElement> mediaElements)
		{
			// Copies each element into its own list, detaching it from the caller's list.
			this.mediaElements = new List<MediaElement>();
			
			foreach(MediaElement me in mediaElements)
			{
				this.mediaElements.Add( new MediaElement(me.id, me.imageUrl, me.link) );
			}		
					
		}
		
		public MediaElement GetMediaElement(string id)
		{
			return mediaElements.Find(delegate (MediaElement x) {    return x.id == id;    });
		}
		
	}
}
