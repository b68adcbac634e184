/*
 * Defines a reusable button control whose Title, Comment and Image are dependency properties, so
 * they can be set or bound from XAML, while its Click event hands subscribers straight to the
 * inner button named btn.
 */
using System.Windows;
using System.Windows.Controls;

namespace startup
{
    /// <summary>
    /// Interaction logic for ToolButton.xaml
    /// </summary>
    public partial class ToolButton : System.Windows.Controls.UserControl
    {
        public event RoutedEventHandler Click
        {
            // Handlers are attached to the inner button's routed Click event rather than stored
            // here, so removing one needs the same delegate instance that was added.
            add => this.btn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, value);
            remove => this.btn.RemoveHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, value);
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(ToolButton), new PropertyMetadata("Title"));

        public static readonly DependencyProperty CommentProperty = DependencyProperty.Register(
            "Comment", typeof(string), typeof(ToolButton), new PropertyMetadata("Comment"));

        /// <summary>
        /// Each default applies until a value is set; Image defaults to a relative image path held
        /// as a plain string.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
            "Image", typeof(string), typeof(ToolButton), new PropertyMetadata("Properties/Images/pribedexlogo.png"));

        public string Title
        {
            get => (string)this.GetValue(ToolButton.TitleProperty);
            set => this.SetValue(ToolButton.TitleProperty, value);
        }

        public string Comment
        {
            get => (string)this.GetValue(ToolButton.CommentProperty);
            set => this.SetValue(ToolButton.CommentProperty, value);
        }

        public string Image
        {
            get => (string)this.GetValue(ToolButton.ImageProperty);
            set => this.SetValue(ToolButton.ImageProperty, value);
        }


        public ToolButton()
        {
            // Builds the XAML tree and creates btn, which the Click accessors need before any
            // handler is added.
            this.InitializeComponent();
        }


    }

    
}
