// Stand-in for the ArduinoUploader NuGet package: the board models that the solvaRia drivers name.
namespace ArduinoUploader.Hardware
{
    public enum ArduinoModel
    {
        NanoR3,
        UnoR3,
        UnoSmd,
        Due,
        Micro,
        Leonardo,
        Mega1284,
        Mega2560
    }
}
