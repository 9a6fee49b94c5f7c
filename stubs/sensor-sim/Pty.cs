// Stands in for: the serial line between a sensor and the PC. Opens a pseudo-terminal pair
// through libc; the program writes the device side (master), the driver opens the slave.
using System;
using System.Runtime.InteropServices;

namespace SensorSim
{
    class Pty
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, F_SETFL = 4, EAGAIN = 11;

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int fcntl(int fd, int cmd, int arg);
        [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int poll(ref PollFd fd, uint n, int timeout);

        struct PollFd { public int fd; public short events, revents; }
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, UIntPtr n);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, UIntPtr n);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)] static extern int unlink(string path);

        int master, slave;
        public string SlaveName;

        public Pty()
        {
            master = Check(posix_openpt(O_RDWR | O_NOCTTY), "posix_openpt");
            Check(grantpt(master), "grantpt");
            Check(unlockpt(master), "unlockpt");
            SlaveName = Marshal.PtrToStringAnsi(ptsname(master));
            // Kept open for the whole run, so the master never reads EIO while no driver has
            // the port open.
            slave = Check(open(SlaveName, O_RDWR | O_NOCTTY), "open " + SlaveName);
            byte[] tio = new byte[256];   // struct termios, opaque here; 60 bytes on Linux
            Check(tcgetattr(slave, tio), "tcgetattr");
            cfmakeraw(tio);
            Check(tcsetattr(slave, 0, tio), "tcsetattr");
            // Non-blocking: unread output (no driver connected) must not stall the loop.
            Check(fcntl(master, F_SETFL, O_NONBLOCK), "fcntl");
        }

        static int Check(int rc, string what)
        {
            if (rc < 0) throw new Exception(what + " failed, errno " + Marshal.GetLastWin32Error());
            return rc;
        }

        /// <summary>Waits up to timeoutMs for input; returns the bytes read (maybe none).</summary>
        public byte[] Read(int timeoutMs)
        {
            PollFd pfd = new PollFd { fd = master, events = 1 /* POLLIN */ };
            if (poll(ref pfd, 1, timeoutMs) <= 0 || (pfd.revents & 1) == 0) return new byte[0];
            byte[] buf = new byte[4096];
            long n = (long)read(master, buf, (UIntPtr)buf.Length);
            if (n <= 0) return new byte[0];
            Array.Resize(ref buf, (int)n);
            return buf;
        }

        /// <summary>Writes all bytes; drops what the line cannot take (nobody reading).</summary>
        public void Write(byte[] data)
        {
            int off = 0;
            for (int tries = 0; off < data.Length && tries < 50; tries++)
            {
                byte[] part = new byte[data.Length - off];
                Array.Copy(data, off, part, 0, part.Length);
                long n = (long)write(master, part, (UIntPtr)part.Length);
                if (n > 0) off += (int)n;
                else if (Marshal.GetLastWin32Error() == EAGAIN) System.Threading.Thread.Sleep(10);
                else break;
            }
            if (off < data.Length) Console.WriteLine("!! dropped " + (data.Length - off) + " bytes (line full)");
        }

        public static void Link(string target, string link)
        {
            unlink(link);   // a stale link from an earlier run
            if (symlink(target, link) < 0)
                throw new Exception("symlink " + link + " failed, errno " + Marshal.GetLastWin32Error());
        }

        public static void Unlink(string link) { unlink(link); }
    }
}
