/*
 * Xunit facts for jobs 20 to 23 check what the game's popup, sound, ad and panel classes do for a
 * caller. The first three launch the game, drive it with Play commands and read the printed output
 * or the Screen text. The panel fact builds its own scene with Host.Load. It then uses Phases to
 * tick frames and list each change of a state string.
 */
using System.Collections.Generic;
using System.Linq;
using MUI;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Jobs 20 to 23: what the game's classes offer a caller.
/// </summary>
public class CallerTests : GameTest
{
	[Fact]
	public void Job20_APopupShowsItsDataAndHidesAfterItsButton()
	{
		Launch();
		bool confirmed = false;
		PopupManager.Instance.CreatePopup(PopupType.Pause, new SimplePopupData("PAUSED", "Take a break", "GO ON", "QUIT", () => confirmed = true));
		// Right after CreatePopup the Positive button cannot be clicked yet; it and the labels are
		// checked only after half a second.
		Assert.Contains("No visible button Positive", Play("click Positive"));

		Play("wait 0.5");
		Assert.Contains("overlays: Popup Pause(Clone)", Screen());
		Assert.Contains("  Title: PAUSED\n  Body: Take a break\n", Screen().Replace("\r", ""));
		Assert.Contains("  PositiveLabel: GO ON", Screen());
		Assert.DoesNotContain("Negative", Screen());

		Play("click Positive");
		Assert.True(confirmed);
		Play("wait 0.5");
		Assert.DoesNotContain("Popup", Screen());
		Assert.Null(Object.FindObjectOfType<SimplePopup>());
	}

	[Fact]
	public void Job21_TheSoundManagerPlaysSinglesSequencesAndRandomSounds()
	{
		Launch();
		var sound = SoundManager.Instance;
		StartRun();
		Play("click Pause", "wait 0.5");
		sound.PlaySingleSfx(E_SFX_Single.Aplause, 0.5f);
		// The run is paused here, yet the sound delayed by 0.5 s must not have printed by 0.4 s
		// and must have printed by 0.6 s.
		Assert.DoesNotContain("Sound: Aplause", Play("wait 0.4"));
		Assert.Contains("Sound: Aplause", Play("wait 0.2"));
		Play("click Resume", "wait 0.5");

		string printed = "";
		// The second call, 0.1 s after the first, must print Run2, and the third, 1.2 s after the
		// second, must print Run1 again.
		foreach (var pause in new[] { "wait 0.1", "wait 1.2", "wait 0.1" })
		{
			sound.PlaySfxSeqence(E_SFX_Seqence.Run, 1);
			printed += Play(pause);
		}
		Assert.Contains("Sound: Run1\nSound: Run2\nSound: Run1\n", printed.Replace("\r", ""));

		// Splitting on the marker gives one more part than there are matches, so after Skip(1)
		// Single demands exactly one Eat sound from the two calls.
		Assert.Single(Call(() =>
		{
			sound.PlayRandomSfx(E_SfxRandomType.Eat);
			sound.PlayRandomSfx(E_SfxRandomType.Eat);
		}).Split("Sound: Eat").Skip(1));

		sound.PlaySingleSfx(E_SFX_Single.Hit);
		sound.PauseSingleFx(E_SFX_Single.Hit);
		Assert.False(sound.sfxSinleSounds.Single(o => o.sfxType == E_SFX_Single.Hit).audioSource.isPlaying);

		sound.SetMasterVolume(0);
		Play("wait 0.35");
		// Precision 1 compares to one decimal place: about halfway down at 0.35 s, silent by 0.75
		// s.
		Assert.Equal(0.5f, AudioListener.volume, 1);
		Play("wait 0.4");
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void Job22_ARewardedVideoHandsItsResultToTheCallback()
	{
		Launch();
		ShowResult? result = null;
		Assert.True(AdManager.Instance.HasRewardedVideo());
		AdManager.Instance.ShowRewardedVdo(o => result = o);
		Assert.Equal(ShowResult.Finished, result);
	}

	public class Panels : MController<int>
	{
	}

	public class Panel : MView<int>
	{
		public int type;
		public override int Type { get { return type; } }
	}

	[Fact]
	public void Job23_PanelsFadeOneAfterTheOtherWithTheirSubPanelAndTransitions()
	{
		Panels root = null, sub = null;
		Panel a = null, b = null, c = null, d = null;
		MTransition first = null, second = null;
		// Inside Load nothing wakes until build returns, so transitions, sub-controller and view
		// lists are all set before any Awake runs.
		Host.Load(() =>
		{
			root = new GameObject("Root").AddComponent<Panels>();
			sub = new GameObject("Sub").AddComponent<Panels>();
			a = NewPanel(1);
			b = NewPanel(2);
			c = NewPanel(3);
			d = NewPanel(4);
			first = NewTransition();
			second = NewTransition();
			a.additionalTransitions.AddRange(new[] { first, second });
			a.subController = sub;
			sub.showDefaultPanel = true;
			sub.defaultPanel = 3;
			sub.ViewReferences = new MBaseView[] { c };
			root.ViewReferences = new MBaseView[] { a, b, d };
		});

		root.SwitchPanel(1);
		// A transitions alone, then with transition 1, alone, with 2, alone again, and once it is
		// done the sub-controller's default panel C is active.
		Assert.Equal(new[] { "A", "A1", "A", "A2", "A", "C" }, Phases(() => (a.isInTransition ? "A" : "")
			+ (first.isInTransition ? "1" : "") + (second.isInTransition ? "2" : "") + (c.gameObject.activeSelf ? "C" : "")));
		Assert.Same(c, sub.CurrentView);

		root.SwitchPanel(2);
		// Hiding A turns its sub-panel C off first, runs the transitions in list order, hides A,
		// and only then shows B.
		Assert.Equal(new[] { "aC", "a", "a1", "a", "a2", "a", "", "b" }, Phases(() => (a.gameObject.activeSelf ? "a" : "")
			+ (c.gameObject.activeSelf ? "C" : "") + (first.isInTransition ? "1" : "") + (second.isInTransition ? "2" : "") + (b.gameObject.activeSelf ? "b" : "")));
		Assert.Null(sub.CurrentView);

		// Switching to the panel already shown must start no transition.
		root.SwitchPanel(2);
		Host.Tick();
		Assert.False(b.isInTransition);

		root.SwitchPanel(1);
		Host.Tick();
		// Asking for D one tick after asking for A must keep A inactive in every sampled frame; B
		// hands over straight to D.
		root.SwitchPanel(4);
		Assert.Equal(new[] { "b", "d" }, Phases(() => (a.gameObject.activeSelf ? "a" : "") + (b.gameObject.activeSelf ? "b" : "") + (d.gameObject.activeSelf ? "d" : "")));
		Assert.Same(d, root.CurrentView);
	}

	static List<string> Phases(System.Func<string> state)
	{
		var phases = new List<string>();
		// 90 ticks are 1.5 s of simulated time at 60 frames a second.
		for (int i = 0; i < 90; i++)
		{
			Host.Tick();
			if (phases.LastOrDefault() != state())
				phases.Add(state());
		}
		return phases;
	}

	static Panel NewPanel(int type)
	{
		var panel = new GameObject("Panel " + type);
		panel.AddComponent<CanvasGroup>();
		var view = panel.AddComponent<Panel>();
		view.type = type;
		return view;
	}

	static MTransition NewTransition()
	{
		var transition = new GameObject("Transition");
		var animator = transition.AddComponent<Animator>();
		// Animator.Start plays the first clip, Idle, whose length 0 ends it on the first step with
		// no event; Show and Hide last 0.2 s, then send OnTransitionDone to the transition's
		// components.
		animator.clips.Add(new AnimationClip { name = "Idle" });
		animator.clips.Add(new AnimationClip { name = "Show", length = 0.2f, eventMethod = "OnTransitionDone" });
		animator.clips.Add(new AnimationClip { name = "Hide", length = 0.2f, eventMethod = "OnTransitionDone" });
		return transition.AddComponent<MTransition>();
	}
}
