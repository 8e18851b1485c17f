using System.Web.UI.WebControls;

public static class EnterKeyHelper
{
    /// <summary>
    /// Pressing Enter in the text box clicks the button.
    /// </summary>
    public static void AddAttributesTxtBoxToButton(TextBox textBox, Button button)
    {
        textBox.Attributes["onkeydown"] = "if (event.keyCode == 13) { document.getElementById('" + button.ClientID + "').click(); return false; }";
    }
}
