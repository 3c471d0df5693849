/// <summary>
/// Gathers 38 string constants that name sounds. Each value is its field name in lowercase, with
/// hyphens between words: CardPut becomes "card-put" and BlindsOpen becomes "blinds-open". Numbered
/// variants such as Open1 to Open8, Meow2 and Meow3 keep their digit, while the plain Meow has
/// none. Because these are const, callers compile the strings in, so changing a value means every
/// caller must be rebuilt.
/// </summary>
public static class AudioNames
{
    public const string Bingo = "bingo";
    public const string BlindsOpen = "blinds-open";
    public const string Brightening = "brightening";
    public const string Camera = "camera";
    public const string CardPut = "card-put";
    public const string Clear = "clear";
    public const string Click = "click";
    public const string Close1 = "close1";
    public const string Close2 = "close2";
    public const string Close3 = "close3";
    public const string Correct = "correct";
    public const string Dora = "dora";
    public const string Get = "get";
    public const string Hint = "hint";
    public const string Knock = "knock";
    public const string Locked = "locked";
    public const string Meow = "meow";
    public const string Meow2 = "meow2";
    public const string Meow3 = "meow3";
    public const string Open1 = "open1";
    public const string Open2 = "open2";
    public const string Open3 = "open3";
    public const string Open4 = "open4";
    public const string Open5 = "open5";
    public const string Open6 = "open6";
    public const string Open7 = "open7";
    public const string Open8 = "open8";
    public const string Paper = "paper";
    public const string Phone = "phone";
    public const string Reset = "reset";
    public const string Roll = "roll";
    public const string Scratch = "scratch";
    public const string Set = "set";
    public const string Switch = "switch";
    public const string Switch2 = "switch2";
    public const string Tap = "tap";
    public const string Unlock = "unlock";
    public const string Whiff = "whiff";
}
