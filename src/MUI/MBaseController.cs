/*
 * Non-generic base for panel controllers, so a view can drive its sub-controller without knowing
 * the panel type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MUI
{
	public abstract class MBaseController : MonoBehaviour
	{
		public bool showDefaultPanel = false;

		public abstract MBaseView ShowDefaultPanel();
		public abstract MBaseView HideCurrentPanel();
		public abstract MBaseView CurrentView {get;set;}
	}

}
