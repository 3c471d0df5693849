/*
 * Sets Text components from inspector strings, fonts and sizes. When the saved cat-suffix option
 * is on, it can rewrite sentence endings into a cat-style form.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizeText : MonoBehaviour
{
    public const string Japanese = "japanese";

    /// <summary>
    /// Inserts ニャ after one of the listed endings when that ending is followed by a run of ？, ！ or
    /// ・, a newline or a line end; Multiline lets $ match each line end. Example: 発見！ becomes
    /// 発見ニャ！.
    /// </summary>
    private static readonly Regex CatRegex = new Regex(@"(る|た|だ|う|す|む|せ|く|ろ|発見|い|か)(？+|！+|・+|\n|$)", RegexOptions.Multiline);

    [SerializeField]
    private bool ForceEnglish;

    public bool SuppressOption;
    [Multiline]
    public string JapaneseText = string.Empty;
    public Font JapaneseFont;
    public int JapaneseFontSize = 24;

    [Multiline]
    public string EnglishText = string.Empty;
    public Font EnglishFont;
    public int EnglishFontSize = 24;

    public static bool IsJapanese
    {
        get
        {
            return true;
        }
    }

    public void Start()
    {
        var text = GetComponent<Text>();

        var language = ForceEnglish ? "English" : Application.systemLanguage.ToString().ToLower();
        switch (language)
        {
            default:
                text.font = JapaneseFont;
                text.fontSize = JapaneseFontSize;
                // SuppressOption keeps this label unconverted even when the option is on.
                text.text = DataModel.Instance.IsCatSuffix && !SuppressOption ? ConvertFrom(JapaneseText) : JapaneseText;
                break;
        }
    }

    public static void SetMessage(Text text, string japanese, string english)
    {
        text.font = Resources.Load<Font>("Fonts/cinecaption2.28");
        text.text = DataModel.Instance.IsCatSuffix ? ConvertFrom(japanese) : japanese;
    }

    public static string ConvertFrom(string message)
    {
        message = CatRegex.Replace(message, "$1ニャ$2");
        return message;
    }
}
