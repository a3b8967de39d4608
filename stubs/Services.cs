// Stand-ins for the sign-in and leaderboard service (SandboxPlaySDK), the video ad service
// (SandboxVideoAds) and the device's haptics (MTools). None is rebuilt: sign-in lasts for the
// session and calls back with no error, the leaderboard keeps the best score, and each call
// prints a line.
using System;

namespace SandboxPlaySDK
{
	public class Error
	{
		public string title;
	}
}

namespace SandboxPlaySDK.SBP
{
	public class SBP
	{
		public static readonly SBP Instance = new SBP();
		internal bool authorized;
		int _bestScore;

		public string GetAToken { get { return authorized ? "session-token" : null; } }

		public void Init(bool a, bool b)
		{
			Console.WriteLine("Sign-in: service started");
		}

		public bool IsAuthorized()
		{
			return authorized;
		}

		public void Authorize(Action<Error> callback)
		{
			authorized = true;
			Console.WriteLine("Sign-in: signed in");
			callback(null);
		}

		public void Relogin(Action<Error> callback)
		{
			Console.WriteLine("Sign-in: signed in again");
			callback(null);
		}

		public void SubmitScore(int score, Action<object, Error> callback)
		{
			_bestScore = Math.Max(_bestScore, score);
			Console.WriteLine("Leaderboard: score " + score + " submitted");
			callback(_bestScore, null);
		}

		public void OpenLeaderboard()
		{
			Console.WriteLine("Leaderboard: best score " + _bestScore);
		}
	}
}

namespace SandboxVideoAds
{
	public class SandboxVideoAdManager
	{
		public static readonly SandboxVideoAdManager Instance = new SandboxVideoAdManager();

		public void ShowNextVideo()
		{
			Console.WriteLine("Video ads: next video");
		}
	}
}

namespace MTools
{
	public enum NotificationFeedback
	{
		Error = 2
	}

	public enum ImpactFeedback
	{
		Light
	}

	public static class TapticManager
	{
		public static bool IsSupported()
		{
			return true;
		}

		public static void Notification(NotificationFeedback feedback)
		{
			Console.WriteLine("Haptic: notification " + feedback);
		}

		public static void Selection()
		{
			Console.WriteLine("Haptic: selection");
		}

		public static void Impact(ImpactFeedback feedback)
		{
			Console.WriteLine("Haptic: impact " + feedback);
		}
	}
}
