/*
 * Pairs a port name with whether it was added or removed, as passed to OnPortUpdate.
 */
using System;

namespace GasLab {
    public enum PortAction { Add, Remove };

    public class PortStatus {
        public string PortName;
        public PortAction Action;

        public PortStatus(String name, PortAction pAction) {
            PortName = name;
            Action = pAction;
        }
    }
}
