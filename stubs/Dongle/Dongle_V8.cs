// Stand-in for the licence dongle's driver (a USB device that these machines do not have).
// It always finds no dongle: error is set, the dongle number is 0 and every date is
// DateTime.MinValue. It makes no licence and no key.
using System;

public class Dongle_V8 : IDisposable
{
    public string error { get; private set; } = "Dongle not found";

    public int DaysLimit => 0;

    public void CheckValidLicense()
    {
        error = "Dongle not found";
    }

    public bool IsIZPlot() => false;

    public int DaysRemaining() => -1;

    public int DongleId() => 0;

    public int MaxVersion() => 0;

    public int Mode() => 0;

    public DateTime DateFinal() => DateTime.MinValue;

    public DateTime DateCreation() => DateTime.MinValue;

    public void Dispose()
    {
    }
}
