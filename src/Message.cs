/// <summary>
/// Message kinds; MessageBox shows Error red, Success green, anything else blue.
/// </summary>
public static class Message
{
    public enum MessageType
    {
        Success,
        Error,
        Information
    }
}
