using ArduinoUploader;
using ArduinoUploader.Hardware;
using System.IO;

namespace solvaRia
{
    /// <summary>
    /// Flashes the passthrough firmware through which GasLab reaches a sensor wired to a
    /// microcontroller board, with the hex files and boards of cm_ZG09: the I2C passthrough for an
    /// I2C sensor, else the UART one. The files are read from the Radiant folder of the working
    /// directory, and a missing file throws. Blocks until the upload returns.
    /// </summary>
    public static class PassthroughFirmware
    {
        public static void upload(bool i2c, string port, int kit)
        {
            // Kits 1 to 6 as cm_ZG09 maps them; 0 and any other value give an UnoR3.
            ArduinoModel[] boards = { ArduinoModel.UnoR3, ArduinoModel.UnoR3, ArduinoModel.Due, ArduinoModel.Micro, ArduinoModel.Leonardo, ArduinoModel.Mega1284, ArduinoModel.Mega2560 };
            upload(i2c ? @"Radiant\ZG9_I2C_Passthru.ino.eightanaloginputs.hex" : @"Radiant\ZG9_all_comm.ino.eightanaloginputs.hex",
                i2c ? "I2C_Passthru.ino.standard.hex" : "UART_Passthru.ino.standard.hex",
                port, kit > 0 && kit < boards.Length ? boards[kit] : ArduinoModel.UnoR3);
        }

        /// <summary>
        /// Flashes the lines of hexFile to the board on port.
        /// </summary>
        public static void upload(string hexFile, string fileName, string port, ArduinoModel board)
        {
            var uploaderOptions = new ArduinoSketchUploaderOptions()
            {
                FileName = fileName,
                PortName = port,
                ArduinoModel = board
            };
            new ArduinoSketchUploader(uploaderOptions).UploadSketch(File.ReadAllLines(hexFile));
        }
    }
}
