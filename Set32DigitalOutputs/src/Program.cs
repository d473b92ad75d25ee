/*
 * Runs the Set32DigitalOutputs form as the application's main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Set32DigitalOutputs
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Set32DigitalOutputs());
		}
	}
}
