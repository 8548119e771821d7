using System;
using LHController_VDC_CS;

// Opens an Ethernet connection, switches channel 0 on at a brightness, reads it back and closes.
// Usage: example [address (127.0.0.1)] [brightness (128)]
string address = args.Length > 0 ? args[0] : "127.0.0.1";
int brightness = args.Length > 1 ? int.Parse(args[1]) : 128;

var controller = new LHController_VDC();
int code = controller.CreateEtheConnectionByIP(address, 12416);
Console.WriteLine($"CreateEtheConnectionByIP({address}): {code}");
if (code != LHController_VDC.LH_SUCCEED)
    return 1;

Console.WriteLine($"TurnonChannelSetIntensity(0, {brightness}): {controller.TurnonChannelSetIntensity(0, brightness)}");
int read = 0;
Console.WriteLine($"ReadIntensity(0): {controller.ReadIntensity(0, ref read)}, brightness {read}");
Console.WriteLine($"DestroyEtheConnection(): {controller.DestroyEtheConnection()}");
return 0;
