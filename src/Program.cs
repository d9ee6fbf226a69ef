using System;
using System.Windows.Forms;

namespace Scalper
{
    static class Program
    {
        /// <summary>
        /// Exchange (Moscow) time, UTC plus three hours, taken once when the class is loaded.
        /// </summary>
        public static DateTime StartTime = DateTime.Now.ToUniversalTime().AddMinutes(180);

        
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new MainForm());
        }
    }
}
