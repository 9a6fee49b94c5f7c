namespace solvaRia
{
    /// <summary>
    /// Driver for the GSS SprintIR sensors behind the "Sprintir MCU" (SensorType *_SPR), which
    /// speak the ASCII protocol of cmCozir. The model index picks the range: 0-1%/2%, 0-65%,
    /// 0-100%. That protocol is point to point and carries no address, so the address typed in
    /// the form is only kept in Address and nothing is sent with it.
    /// </summary>
    public class cmAtex : cmCozir
    {
        static readonly int[] rangeMultipliers = { 1, 100, 100 };

        public cmAtex(int model, string port, string name, int address, int kit)
            : base(port, name, kit, rangeMultipliers[model])
        {
            Address = address;
        }
    }
}
