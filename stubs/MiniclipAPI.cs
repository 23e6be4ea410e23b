// Stand-in for the high-score service's client (not it): the signed-in player is the nickname
// that the scene sets, and saved scores are kept in memory for the whole run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.miniclip
{
	public class UserDetails
	{
		public string Nickname;
	}

	public class UserDetailsEventArgs : EventArgs
	{
		public UserDetails UserDetails;
	}
}

public class MiniclipAPI : MonoBehaviour
{
	static readonly List<int> scores = new List<int>();
	/// <summary>The signed-in player's nickname; null when nobody is signed in.</summary>
	public string Nickname;
	public event EventHandler<com.miniclip.UserDetailsEventArgs> UserDetailsReceived;

	public void GetUserDetails() {
		com.miniclip.UserDetails details = Nickname == null ? null : new com.miniclip.UserDetails { Nickname = Nickname };
		if (UserDetailsReceived != null) UserDetailsReceived(this, new com.miniclip.UserDetailsEventArgs { UserDetails = details });
	}

	public void SaveHighscore(int score) {
		scores.Add(score);
		Debug.Log("Highscore saved: " + score);
	}

	public void ShowHighscores() {
		Debug.Log("Highscores: " + string.Join(", ", scores.OrderByDescending(s => s)));
	}
}
