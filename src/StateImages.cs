/*
 * Gives each named state image a unique int, numbered consecutively from 1 with no gaps. Spot01_1
 * through Spot01_5 and their lettered variants take 1 to 15, and Zoom01 through Zoom41 with their
 * variants take 16 to 94. A lettered entry such as Zoom14_A comes right after its base name and
 * holds the next value. No entry is 0, so an int left at its default never matches one.
 */
using UnityEngine;

public static class StateImages
{
    /// <summary>
    /// Numbering starts at 1. Because these are const, callers compile the values in, so
    /// renumbering means every user must be rebuilt.
    /// </summary>
    public const int Spot01_1 = 1;
    public const int Spot01_1_A = 2;
    public const int Spot01_1_B = 3;
    public const int Spot01_1_C = 4;
    public const int Spot01_2 = 5;
    public const int Spot01_2_A = 6;
    public const int Spot01_2_B = 7;
    public const int Spot01_2_C = 8;
    public const int Spot01_2_D = 9;
    public const int Spot01_2_E = 10;
    public const int Spot01_3 = 11;
    public const int Spot01_3_A = 12;
    public const int Spot01_4 = 13;
    public const int Spot01_4_A = 14;
    /// <summary>
    /// Spot01_5 = 15 is the last Spot entry, and the Zoom series continues at 16 instead of
    /// restarting.
    /// </summary>
    public const int Spot01_5 = 15;
    public const int Zoom01 = 16;
    public const int Zoom01_A = 17;
    public const int Zoom02 = 18;
    public const int Zoom03 = 19;
    public const int Zoom03_A = 20;
    public const int Zoom04 = 21;
    public const int Zoom05 = 22;
    public const int Zoom05_A = 23;
    public const int Zoom05_B = 24;
    public const int Zoom06 = 25;
    public const int Zoom06_A = 26;
    public const int Zoom07 = 27;
    public const int Zoom07_A = 28;
    public const int Zoom08 = 29;
    public const int Zoom08_A = 30;
    public const int Zoom08_B = 31;
    public const int Zoom09 = 32;
    public const int Zoom09_A = 33;
    public const int Zoom09_B = 34;
    public const int Zoom10 = 35;
    public const int Zoom11 = 36;
    public const int Zoom12 = 37;
    public const int Zoom13 = 38;
    public const int Zoom14 = 39;
    public const int Zoom14_A = 40;
    public const int Zoom14_B = 41;
    public const int Zoom14_C = 42;
    /// <summary>
    /// Zoom14 has five lettered variants, A to E, taking 40 through 44, and Zoom15 likewise spans
    /// 45 to 50.
    /// </summary>
    public const int Zoom14_D = 43;
    public const int Zoom14_E = 44;
    public const int Zoom15 = 45;
    public const int Zoom15_A = 46;
    public const int Zoom15_B = 47;
    public const int Zoom15_C = 48;
    public const int Zoom15_D = 49;
    public const int Zoom15_E = 50;
    public const int Zoom16 = 51;
    public const int Zoom16_A = 52;
    public const int Zoom16_B = 53;
    public const int Zoom17 = 54;
    public const int Zoom17_A = 55;
    public const int Zoom17_B = 56;
    public const int Zoom18 = 57;
    public const int Zoom18_A = 58;
    public const int Zoom19 = 59;
    public const int Zoom19_A = 60;
    public const int Zoom20 = 61;
    public const int Zoom20_A = 62;
    public const int Zoom20_B = 63;
    public const int Zoom21 = 64;
    public const int Zoom22 = 65;
    public const int Zoom23 = 66;
    public const int Zoom24 = 67;
    public const int Zoom25 = 68;
    public const int Zoom26 = 69;
    public const int Zoom26_A = 70;
    public const int Zoom27 = 71;
    public const int Zoom28 = 72;
    public const int Zoom28_A = 73;
    public const int Zoom28_B = 74;
    public const int Zoom29 = 75;
    public const int Zoom30 = 76;
    public const int Zoom30_A = 77;
    public const int Zoom31 = 78;
    public const int Zoom31_A = 79;
    public const int Zoom32 = 80;
    public const int Zoom33 = 81;
    public const int Zoom33_A = 82;
    public const int Zoom33_B = 83;
    public const int Zoom34 = 84;
    public const int Zoom35 = 85;
    public const int Zoom36 = 86;
    public const int Zoom37 = 87;
    public const int Zoom37_A = 88;
    public const int Zoom38 = 89;
    public const int Zoom38_A = 90;
    public const int Zoom38_B = 91;
    public const int Zoom39 = 92;
    public const int Zoom40 = 93;
    /// <summary>
    /// Zoom41 = 94 is the highest value, so a new entry appended after it would take 95 to keep the
    /// run unbroken.
    /// </summary>
    public const int Zoom41 = 94;
}
