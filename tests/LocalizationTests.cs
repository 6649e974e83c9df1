/*
 * Tests the language button, the language dropdown and the right-to-left text fixer. Each test
 * builds an inactive menu object whose LanguageSource lists English and Italiano, adds the
 * component under test, and reads the result back from LocalizationManager.CurrentLanguage. That
 * value is static and shared between tests, so each test sets it first.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests
{
    static GameObject BuildWithSource()
    {
        GameObject menu = null;
        Host.Load(() =>
        {
            menu = new GameObject("Menu");
            // The menu is created inactive so that components added later only start up when the
            // test activates it.
            menu.SetActive(false);
            menu.AddComponent<LanguageSource>().languages = new List<string> { "English", "Italiano" };
        });
        return menu;
    }

    [Fact]
    public void TheLanguageButtonSetsAKnownLanguageOnly()
    {
        SetLanguage button = BuildWithSource().AddComponent<SetLanguage>();
        LocalizationManager.CurrentLanguage = "English";

        button._Language = "Italiano";
        button.ApplyLanguage();
        Assert.Equal("Italiano", LocalizationManager.CurrentLanguage);

        // Deutsch is not in the source's list, so the language stays Italiano.
        button._Language = "Deutsch";
        button.ApplyLanguage();
        Assert.Equal("Italiano", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void TheDropdownListsTheLanguagesAndSetsThePickedOne()
    {
        GameObject menu = BuildWithSource();
        Dropdown dropdown = menu.AddComponent<Dropdown>();
        menu.AddComponent<SetLanguageDropdown>();
        LocalizationManager.CurrentLanguage = "Italiano";

        menu.SetActive(true);
        Assert.Equal(new[] { "English", "Italiano" }, dropdown.options.ConvertAll(option => option.text));
        // The value is 1 because Italiano, the current language, is second in the list.
        Assert.Equal(1, dropdown.value);

        dropdown.value = 0;
        Assert.Equal("English", LocalizationManager.CurrentLanguage);

        // Turning the menu off and on again must rebuild the options without adding duplicates, so
        // the count stays 2.
        menu.SetActive(false);
        menu.SetActive(true);
        Assert.Equal(2, dropdown.options.Count);
        dropdown.value = 1;
        Assert.Equal("Italiano", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void RightToLeftTextComesBackInVisualOrder()
    {
        string salam = "\u0633\u0644\u0627\u0645";
        string malas = "\u0645\u0627\u0644\u0633";
        // The right-to-left letters come back reversed, and the digits 2026 become Arabic-Indic
        // digits that stay in their own order and move to the front.
        Assert.Equal("\u0662\u0660\u0662\u0666 \u0627\u0628\u062D\u0631\u0645", RTLFixer.Fix("\u0645\u0631\u062D\u0628\u0627 2026"));
        Assert.Equal("Hello  " + malas + "world ", RTLFixer.Fix("Hello " + salam + " world", false));
        // Each line is fixed on its own, so the newline stays between the two parts.
        Assert.Equal(malas + "\n\u0661\u0662", RTLFixer.Fix(salam + "\n12"));
        // The two Devanagari characters come back swapped.
        Assert.Equal("\u093F\u0915", RTLFixer.Fix("\u0915\u093F"));
    }
}
