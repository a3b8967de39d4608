/*
 * Switches between panels identified by a value of type T. Awake registers and hides every
 * referenced view. SwitchPanel then runs a coroutine that hides the current view, waits until its
 * transition flag clears, and then shows the requested view. Views signal their progress only
 * through isInTransition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace MUI
{

	public abstract class MController<T> : MBaseController
	{
		public T defaultPanel;
		public List<MView<T>> panels = new List<MView<T>>();

		private MBaseView _currentView;
		public override MBaseView CurrentView
		{
			get 
			{
				return _currentView;
			}
			set 
			{
				_currentView = value;
			}
		}

		public MBaseView[] ViewReferences;

		public virtual void Awake()
		{
			foreach (MBaseView view in ViewReferences)
			{
				panels.Add(view as MView<T>);
				view.HideImmediately();
			}

			_currentView = null;
		}
		
		public virtual void SwitchPanel(T panelToOpen)
		{
			MBaseView view = GetPanel(panelToOpen);

			// Asking for the panel that is already current does nothing, so repeated calls don't
			// restart its fade.
			if (_currentView == view)
			{
				return;
			}

			// A second switch mid-fade halts the first, so only the last panel asked for shows.
			StopCoroutine("SwitchPanelOverTime");
			// The coroutine is started by name because StopCoroutine with a string only stops
			// coroutines that were started that way.
			StartCoroutine("SwitchPanelOverTime", view);
		}
		
		private IEnumerator SwitchPanelOverTime(MBaseView newView) 
		{
			if (_currentView != null)
			{
				_currentView.Hide();
				// The flag clears in the view's OnHided, so the new view appears only after the
				// old one has fully disappeared.
				while (_currentView.isInTransition)
				{
					yield return null;
				}
				_currentView = null;
			}
			_currentView = newView;
			_currentView.Show();

			while( _currentView.isInTransition)
			{
				yield return null;
			}
		}

		
		private MView<T> GetPanel(T panelType)
		{
			// SingleOrDefault returns null when no view has this Type and throws when two share
			// it, so each T value must map to at most one panel.
			return panels.SingleOrDefault(o => EqualityComparer<T>.Default.Equals(o.Type, panelType));
		}

		public override MBaseView HideCurrentPanel()
		{
			if (_currentView != null)
			{
				_currentView.Hide();
				return _currentView;
			}
			return null;
		}

		public override MBaseView ShowDefaultPanel()
		{
			SwitchPanel(defaultPanel);
			// Returns the target panel as soon as the switch starts, not when it has finished
			// showing.
			return GetPanel(defaultPanel);
		}
	}
	
}
