using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using peltezo;

namespace Tests
{
	/// <summary>
	/// Drives the window as a user would: the test's thread is its UI thread and pumps it.
	/// </summary>
	static class Ui
	{
		public static FormMain Start()
		{
			FormMain main = new FormMain();
			main.Show();
			Pump();
			return main;
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Pumps the UI thread until the condition holds; the workers post back to it.
		/// </summary>
		public static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!condition())
			{
				if (DateTime.Now > end)
					throw new TimeoutException("the window did not get there");
				Pump();
			}
		}

		public static IEnumerable<Control> All(Control root)
		{
			foreach (Control child in root.Controls)
			{
				yield return child;
				foreach (Control grandChild in All(child))
					yield return grandChild;
			}
		}

		public static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true).Single();
		}

		public static string Log(FormMain main)
		{
			return Find<TextBox>(main, "txtLog").Text;
		}

		public static string Settings(FormMain main)
		{
			return Find<Label>(main, "lblSettings").Text;
		}

		public static void Click(Control root, string button)
		{
			Find<Button>(root, button).PerformClick();
			Pump();
		}

		/// <summary>
		/// Clicks a file picker and answers its OpenFileDialog, a managed form under Mono, with
		/// the path typed into its file name box.
		/// </summary>
		public static void Pick(Control root, string button, string path)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !(f is FormMain) && !(f is FormSetup)).ToList())
				{
					Control[] controls = All(dialog).ToArray();
					ComboBox fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
					Button open = controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
					if (fileName != null && open != null)
					{
						timer.Stop();
						fileName.Text = path;
						open.PerformClick();
					}
				}
			};
			timer.Start();
			Click(root, button);
			timer.Dispose();
		}

		/// <summary>
		/// Puts the page where a good check leaves it: the module's data handed on as CallBack
		/// does, then ShowOK as CallBack posts it on success.
		/// </summary>
		public static FormSetup GoodCheck(FormMain main, string moduleType)
		{
			FormSetup setup = Find<FormSetup>(main, "FormSetup");
			main.updateAllModuleSpecifications(moduleType, "D1", "02:00:00:00:00:01");
			MethodInfo showOK = typeof(FormSetup).GetMethod("ShowOK", BindingFlags.NonPublic | BindingFlags.Instance);
			setup.BeginInvoke(Delegate.CreateDelegate(typeof(MethodWithStringsListParam), setup, showOK), new List<string> { "Connection OK!", "" });
			WaitFor(() => Log(main).Contains("Connection OK!"));
			return setup;
		}
	}
}
