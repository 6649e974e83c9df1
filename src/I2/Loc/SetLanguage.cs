/*
 * Button component that switches the current localization language to _Language, but only when
 * LocalizationManager reports it available.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage Button")]
	public class SetLanguage : MonoBehaviour 
	{
		public string _Language;

		void OnClick () { ApplyLanguage(); }

		public void ApplyLanguage()
		{
			if (LocalizationManager.HasLanguage (_Language, true, true, true))
				LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
