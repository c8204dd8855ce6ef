/*
 * Tests that drive MacRegisterLanguage through its static members only. They check that
 * SetLanguage records the language and raises LanguageChanged after the new texts are loaded, and
 * that a failed load keeps the previous texts. They also check that GetText loads UK when no table
 * is loaded, and the messages it gives for unknown and null codes.
 */
using System;
using System.IO;
using System.Reflection;
using MacRegister;
using Xunit;

// MacRegisterLanguage keeps static state: all tests stay in this one class, which xunit runs serially.
public class MacRegisterLanguageTests
{
    [Fact]
    public void SetLanguage_RecordsLanguageAndRaisesEventAfterLoading()
    {
        // Starts as UK so that the later check on DE proves the handler ran.
        MacRegisterLanguage.Language seen = MacRegisterLanguage.Language.UK;
        string text = null;
        // Reading a text inside the handler shows the German table is already loaded when the
        // event fires.
        UpdateLanguageEventHandler handler = () =>
        {
            seen = MacRegisterLanguage.CurrentLanguage;
            text = MacRegisterLanguage.GetText("Save");
        };
        MacRegisterLanguage.LanguageChanged += handler;
        try
        {
            MacRegisterLanguage.SetLanguage(MacRegisterLanguage.Language.DE);
        }
        finally
        {
            MacRegisterLanguage.LanguageChanged -= handler;
        }
        Assert.Equal(MacRegisterLanguage.Language.DE, seen);
        Assert.Equal("Speichern", text);

        // A load that fails leaves the loaded language in use.
        string file = Path.Combine(AppContext.BaseDirectory, "MacRegister.emsdb");
        File.Move(file, file + ".away");
        // Pooled connections are dropped so that the next open has to find the database file,
        // which is now gone.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        try
        {
            Assert.ThrowsAny<Exception>(() => MacRegisterLanguage.SetLanguage(MacRegisterLanguage.Language.NL));
        }
        finally
        {
            // The file is put back in finally so that later tests can still load languages.
            File.Move(file + ".away", file);
        }
        Assert.Equal("Speichern", MacRegisterLanguage.GetText("Save"));
    }

    [Fact]
    public void GetText_LoadsUkWhenNothingIsLoaded()
    {
        MacRegisterLanguage.SetLanguage(MacRegisterLanguage.Language.FR);
        // Clearing the private table leaves CurrentLanguage at FR, so the check below shows that
        // GetText itself switched to UK.
        typeof(MacRegisterLanguage).GetField("dtLanguage", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Equal("Close", MacRegisterLanguage.GetText("Close"));
        Assert.Equal(MacRegisterLanguage.Language.UK, MacRegisterLanguage.CurrentLanguage);
    }

    [Fact]
    public void GetText_UnknownQuotedAndNullCodes()
    {
        MacRegisterLanguage.SetLanguage(MacRegisterLanguage.Language.IT);
        Assert.Equal("!! unknown code (Nope) !!", MacRegisterLanguage.GetText("Nope"));
        Assert.Equal("Non salvare", MacRegisterLanguage.GetText("Don't save"));
        // A null code gives empty parentheses in the message.
        Assert.Equal("!! unknown code () !!", MacRegisterLanguage.GetText(null));
    }
}
