// Stand-in for the phone's share sheet (not a device): it receives what the game shares and prints it.
using System;
using System.IO;

public static class DeviceShareSheet
{
    /// <summary>The last share: text, subject and image file.</summary>
    public static (string text, string subject, string imagePath) Last { get; private set; }

    public static void Show(string text, string subject, string imagePath)
    {
        Last = (text, subject, imagePath);
        Console.WriteLine($"[Share] image {Path.GetFileName(imagePath)} ({(File.Exists(imagePath) ? "file exists" : "no such file")})");
        Console.WriteLine($"[Share] subject: {subject}");
        Console.WriteLine($"[Share] text: {text}");
    }
}
