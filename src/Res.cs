/// <summary>
/// Localization Resource
/// </summary>
public static class Res {
    static int _lang;

    // Localization Data Table
    static string[][] data;

    static Res() {
        // The saved setting stores the language ID plus one, so a missing or zero setting gives a
        // negative value and falls back to the system language.
        _lang = Player.GetGameSetup("lang").AsInt - 1;
        if (_lang < 0) {
            switch (UnityEngine.Application.systemLanguage) {
                case UnityEngine.SystemLanguage.Korean:
                _lang = 1;
            break;
            case UnityEngine.SystemLanguage.Japanese:
                _lang = 2;
            break;
            default:
                _lang = 0;
            break;
            }
        }
        Initialize();
    }

    /// <summary>
    /// Current Language ID
    /// </summary>
    public static int lang{ get{ return _lang; } set{
            // Save before Initialize so the setting and the reloaded table agree on the new
            // language.
            Player.SetGameSetup("lang", value + 1);
            _lang = value;
            Initialize();
        } }

    static void Initialize() {
        // Each CSV row holds the key in column 0 and one column per language after it, so language
        // 2 reads column 3.
        string[][] temp = CSVReader.SplitCsvGrid("res-data");
        data = new string[temp.Length][];
        int n = 0;
        int lang = Res.lang;
        foreach( string[] row in temp ){
            data[n] = new string[2];
            data[n][0] = row[0];
            // Turns the two-character escape in the table into a real line break.
            data[n][1] = row[1 + lang].Replace("\\n", "\n");
            n++;
        }
    }

    /// <summary>
    /// Get a localized string by the ID
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="id">The ID</param>
    public static string GetString(string id) {
        foreach (string[] pair in data) {
            if (id == pair[0]) {
                return pair[1];
            }
        }
        // An unknown ID gives null rather than an exception.
        return null;
    }

    /// <summary>
    /// Get a localized string by the index
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="i">The index</param>
    public static string GetString(int i) {
        // Indexes are 1-based: index 1 reads the first row.
        return data[i - 1][1];
    }
}
