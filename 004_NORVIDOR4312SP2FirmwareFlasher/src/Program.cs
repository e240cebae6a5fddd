/*
 * Runs the Flasher window as the application's main form.
 */
using System;
using System.Windows.Forms;

namespace NORVIDOR_4312SP_2.__Firmware_Flasher
{
   static class Program
   {
      [STAThread]
      static void Main()
      {
         Application.Run(new Flasher());
      }
   }
}
