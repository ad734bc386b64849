using System;

namespace Alrizo.Amadeusz.Import
{
  /// <summary>
  /// The data import module: opens ImpForm through the desktop program's own start-up (database, plug-ins, log-in,
  /// licence) under its own program name.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main(string[] args)
    {
      App.Start(() => new ImpForm(), App.AmadeuszAppName, args);
    }
  }
}
