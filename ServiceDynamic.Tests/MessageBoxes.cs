using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ServiceDynamic.Tests
{
    /// <summary>Runs UI code while closing every message box it opens, so that no run can hang.</summary>
    static class MessageBoxes
    {
        /// <summary>Runs action and gives the captions of the message boxes it showed, in order.</summary>
        public static List<string> Run(Action action)
        {
            var captions = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            try {
                action();
                Application.DoEvents();
            } finally {
                timer.Dispose();
            }
            return captions;
        }
    }
}
