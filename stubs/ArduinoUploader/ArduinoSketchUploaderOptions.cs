// Stand-in for the ArduinoUploader NuGet package, which the package source here does not serve.
// Only the members that the solvaRia drivers call are declared.
namespace ArduinoUploader
{
    public class ArduinoSketchUploaderOptions
    {
        public string FileName { get; set; }
        public string PortName { get; set; }
        public Hardware.ArduinoModel ArduinoModel { get; set; }
    }
}
