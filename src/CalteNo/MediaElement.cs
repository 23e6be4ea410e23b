/*
 * Immutable entry from the remote config: an id used for lookup, an image URL, and a link that is
 * null when no matching link exists.
 */
using UnityEngine;
using System;


namespace CalteNo
{
    [Serializable()]
    public class MediaElement
    {

        public readonly string id;
        public readonly string imageUrl;
        public readonly string link;

        public MediaElement(string id, string imageUrl, string link)
        {
            this.id = id;
            this.imageUrl = imageUrl;
            this.link = link;
        }
    }
}
