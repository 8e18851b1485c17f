using System.Drawing;
using System.Web.UI.WebControls;

namespace BackEnd
{
    /// <summary>
    /// Shows a message on the page, coloured by its type. In its own namespace, which the tag prefix "bo" of Web.config needs.
    /// </summary>
    public class MessageBox : Label
    {
        public void Show(Message.MessageType type, string text)
        {
            ForeColor = type == Message.MessageType.Error ? Color.Red : type == Message.MessageType.Success ? Color.Green : Color.Blue;
            Text = text;
            Visible = true;
        }
    }
}
