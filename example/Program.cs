// A caller of the library: dotnet run --project example -- NL Save Close
using System;
using MacRegister;

MacRegisterLanguage.LanguageChanged += () => Console.WriteLine("Language: " + MacRegisterLanguage.CurrentLanguage);
// Nothing is loaded yet, so this loads UK first.
Console.WriteLine(MacRegisterLanguage.GetText("Save"));
MacRegisterLanguage.SetLanguage(Enum.Parse<MacRegisterLanguage.Language>(args[0]));
for (int i = 1; i < args.Length; i++)
{
    Console.WriteLine(args[i] + ": " + MacRegisterLanguage.GetText(args[i]));
}
