/*
 * Fills the attached Dropdown with all languages when enabled and preselects the current one.
 * Choosing an option then sets the language from that option's text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
	public class SetLanguageDropdown : MonoBehaviour 
	{
		void OnEnable ()
		{
			Dropdown comp = GetComponent<Dropdown>();
			if (comp == null)
				return;

			string prevLang = LocalizationManager.CurrentLanguage;

			if (LocalizationManager.Sources.Count == 0)
				LocalizationManager.UpdateSources();

			List<string> Langs = LocalizationManager.GetAllLanguages(true);
			comp.ClearOptions();
			comp.AddOptions( Langs );

			// IndexOf gives -1 when the current language is missing from the list.
			comp.value = Langs.IndexOf(prevLang);

			// Removing before adding keeps a single registration across repeated enables.
			comp.onValueChanged.RemoveListener( OnValueChanged );
			comp.onValueChanged.AddListener( OnValueChanged );
		}

		void OnValueChanged (int index)
		{
			Dropdown comp = GetComponent<Dropdown>();
			// A negative index is reset to the first option before reading its text.
			if (index < 0) {index = 0; comp.value =index; }

			LocalizationManager.CurrentLanguage = comp.options[index].text;
		}
	}
}
