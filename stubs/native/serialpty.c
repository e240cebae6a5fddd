/*
 * Stand-in for set_signal of Mono's MonoPosixHelper, which System.IO.Ports.SerialPort calls to set
 * DTR/RTS when it opens a port. A pseudo-terminal has no modem lines; Linux since 5.13 answers
 * TIOCMGET on one with ENOTTY, which Mono 6.8 takes for a failure, so SerialPort cannot open a pty.
 * This sets the lines on a real port and succeeds on a pty, as later Mono does. SerialPty.Enable
 * (stubs/SerialPty.cs) points Mono at it; linked with libMonoPosixHelper.so, which serves the rest.
 * Built as libserialpty.so by stubs/Stubs.csproj.
 */
#include <errno.h>
#include <sys/ioctl.h>

int set_signal(int fd, int signal, int value)
{
	int signals, bit;
	switch (signal) {
	case 1: bit = TIOCM_CAR; break;
	case 2: bit = TIOCM_CTS; break;
	case 4: bit = TIOCM_DSR; break;
	case 8: bit = TIOCM_DTR; break;
	case 16: bit = TIOCM_RTS; break;
	default: return -1;
	}
	if (ioctl(fd, TIOCMGET, &signals) == -1)
		return (errno == EINVAL || errno == ENOTTY) ? 1 : -1;
	if (((signals & bit) != 0) == (value != 0))
		return 1;
	signals = value ? (signals | bit) : (signals & ~bit);
	return ioctl(fd, TIOCMSET, &signals) == -1 ? -1 : 1;
}
