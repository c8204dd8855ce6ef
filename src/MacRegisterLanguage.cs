/*
 * Loads screen texts for one language from the Schermteksten table of a Jet database next to the
 * program and looks them up by code. SetLanguage picks the language column, fills a shared
 * DataTable, records the language and raises LanguageChanged. GetText reads that table through the
 * shared column name, loading UK first if nothing is loaded yet.
 */
namespace MacRegister
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public static class MacRegisterLanguage
    {
        private static string connstr;
        /// <summary>
        /// Stays null until the first SetLanguage, which GetText takes as its cue to load UK.
        /// </summary>
        private static DataTable dtLanguage = null;
        /// <summary>
        /// Column name GetText reads. It must match the second column of dtLanguage.
        /// </summary>
        private static string lang = "UK";
        public static event UpdateLanguageEventHandler LanguageChanged;
        private static Language m_CurrentLanguage = Language.UK;

        public static Language CurrentLanguage
        {
            get
            {
                return m_CurrentLanguage;
            }
        }

        private static void OnLanguageChanged()
        {
            if (LanguageChanged != null)
            {
                LanguageChanged();
            }
        }

        public static void SetLanguage(Language language)
        {
            // The database is found in the entry program's folder, not the working directory.
            string executablePath = Assembly.GetEntryAssembly().Location;
            string path = Path.GetDirectoryName(executablePath);
            path = Path.Combine(path, "MacRegister.emsdb");
            connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path;
            string column;
            switch (language)
            {
                case Language.NL:
                    column = "NL";
                    break;

                case Language.UK:
                    column = "UK";
                    break;

                case Language.DE:
                    column = "DE";
                    break;

                case Language.SP:
                    column = "SP";
                    break;

                case Language.IT:
                    column = "IT";
                    break;

                case Language.FR:
                    column = "FR";
                    break;

                default:
                    column = "UK";
                    break;
            }
            OleDbConnection conn = new OleDbConnection(connstr);
            OleDbCommand comm = new OleDbCommand("SELECT Code, " + column + " FROM Schermteksten", conn);
            DataSet ds = new DataSet();
            // Fill opens and closes the connection itself when it is closed.
            new OleDbDataAdapter(comm).Fill(ds);
            dtLanguage = ds.Tables[0];
            lang = column;
            m_CurrentLanguage = language;
            // Raised only after the new table and language are stored, so handlers calling GetText
            // see the new texts.
            OnLanguageChanged();
        }

        public static string GetText(string code)
        {
            if (dtLanguage == null)
            {
                SetLanguage(Language.UK);
            }
            // Quotes are doubled for the Select filter syntax, so O'Neil becomes 'O''Neil'. A null
            // code is searched as an empty one.
            string escapedCode = (code ?? string.Empty).Replace("'", "''");
            var drs = dtLanguage.Select("Code = '" + escapedCode + "'");
            if (drs.Count() != 0)
            {
                // If several rows share a code, the first one is used.
                return drs[0][lang].ToString();
            }
            return ("!! unknown code (" + code + ") !!");
        }


        public enum Language
        {
            UK = 0,
            NL = 1,
            DE = 2,
            SP = 3,
            IT = 4,
            FR = 5
        }
    }

    public delegate void UpdateLanguageEventHandler();
}
