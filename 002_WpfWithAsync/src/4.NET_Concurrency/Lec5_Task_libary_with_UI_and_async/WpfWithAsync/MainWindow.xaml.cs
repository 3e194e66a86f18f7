/*
 * Shows which thread code resumes on after awaiting background work. A button click sets the text
 * box to "Working" and sleeps for three seconds on a pool thread. It then writes a message naming
 * the thread the continuation ran on, and goes through the Dispatcher when that is not the UI
 * thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfWithAsync
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set while the window is built on the UI thread, so DoWork can compare the continuation's
        /// thread against it.
        /// </summary>
        private int id = Thread.CurrentThread.ManagedThreadId;
        public MainWindow()
        {
            InitializeComponent();
            textBox1.FontFamily = new FontFamily("tahoma");
            textBox1.FontSize = 14;
            textBox1.FontWeight = FontWeights.Bold;
            this.Title = "WpfWithAsync";
        }

        private void Work(int someTime)
        {
            Thread.Sleep(someTime);
        }

        private async Task DoWork()
        {
            await Task.Run(() => Work(3000));
            //code after await either executes on UI thread or on child thread
            string msg = "finished work - Let's do more";
            string temp = String.Empty;
            // Awaiting from the click handler captures WPF's synchronization context, so the
            // continuation normally resumes here on the UI thread.
            if (Thread.CurrentThread.ManagedThreadId == id)
            {
                temp = "continued on UI thread: ";
                textBox1.Text = temp + msg;
            }
            else
            {
                temp = "continued on child thread: ";
                Action act =
                    () =>
                    {
                        textBox1.Text = temp + msg;
                    };
                // WPF controls may only be touched from their owning thread, so Invoke runs the
                // update there and blocks until it finishes.
                this.Dispatcher.Invoke(act);
            }
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            textBox1.Text = "Working";
            await DoWork();
        }
    }
}
