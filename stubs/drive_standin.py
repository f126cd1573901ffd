#!/usr/bin/env python3
"""Stand-in for a real BLD drive, for running the configurator and its tests without hardware.

Opens a pseudo-terminal, links its slave at PATH (default /dev/ttyUSB0, so it is in the program's
port list) and answers the commands the configurator sends, from its own state: SCL commands
(text + CR, answered by text + CR, "%" for a command done, "?" for one it does not know) and ACL
commands (answered by binary blocks). It hears only while the line's baud rate, read from the pty's
settings, is --baud. A command may start with an RS-485 address character; it is answered when that
is --address and ignored otherwise. Mono's SerialPort needs stubs/libptyshim.so (ptyshim.c) in
LD_PRELOAD to open the pty.
"""
import argparse
import os
import select
import signal
import sys
import termios
import time
import tty

DOWNLOAD = "! ac;BL="   # AppConst.REMOTE_MODE_DOWNLOAD_BLD
UPLOAD = "! ac;BL*"


def checksum(block):
    """0xFFFF less the byte sum (modulo 0xFFFF), as two bytes, high first."""
    value = 0xFFFF - sum(block) % 0xFFFF
    return bytes([value >> 8, value & 0xFF])


class Drive:
    def __init__(self, a):
        self.address = a.address
        self.status, self.inputs, self.opcode = a.status, a.inputs, a.opcode
        self.faults = bytes((a.faults + [0] * 16)[:16])
        self.block = open(a.block, "rb").read() if a.block else bytes(182)
        self.factory, self.staged = self.block, None
        self.values = {"TOQ": 0, "SCL_AUTO_EN": 0, "PE": 0}
        self.values.update(("M%d" % i, 0) for i in range(10))
        self.dtr = self.status_reg = False
        self.expect, self.deadline = 0, 0.0

    def ack(self, **changes):
        self.__dict__.update(changes)
        return b"%\r"

    def text(self, name, value):
        return ("%s=%s\r" % (name, value)).encode()

    def set_value(self, name, value):
        self.values[name] = value
        return b"%\r"

    def restore(self):
        self.staged = self.factory
        return b"%\r"

    def write(self):
        if self.staged is None:
            return b"?\r"
        self.block, self.staged = self.staged, None
        return b"%\r"

    def start_download(self):
        self.expect, self.deadline = len(self.block) + 2, time.monotonic() + 3
        return b""

    def download(self, data):
        """Takes block + checksum: ACK and keeps the block when the checksum holds, else NAK."""
        self.expect = 0
        if data[-2:] != checksum(data[:-2]):
            return b"\x15"
        self.block = data[:-2]
        return b"\x06"

    def find(self, cmd):
        """The function that answers cmd, or None when the drive does not know it."""
        fixed = {
            "ASR": lambda: self.text("ASR", "%04X" % self.status),
            "DGI": lambda: self.text("DGI", format(self.inputs, "016b")),
            "?OP": lambda: self.text("OP", "%04X" % self.opcode),
            "ENABLESTATUSREG": lambda: self.ack(status_reg=True),
            "SQProg-n": self.restore,
            "SQProgWrite": self.write,
            "sr4": lambda: self.faults,
            "ld4": lambda: b"",          # loads the fault history into what sr4 reads: always so here
            UPLOAD: lambda: self.block + checksum(self.block),
            DOWNLOAD: self.start_download,
        }
        if cmd in fixed:
            return fixed[cmd]
        name, eq, value = cmd.partition("=")
        if name in self.values:
            if not eq or value == "?":
                return lambda: self.text(name, "%04X" % self.values[name])
            if value.lstrip("-").isdigit():
                return lambda: self.set_value(name, int(value))
        word, _, arg = cmd.partition(" ")
        if word == "DTR" and arg.upper() in ("ON", "OFF", "1", "0"):
            return lambda: self.ack(dtr=arg.upper() in ("ON", "1"))
        return None

    def line(self, cmd):
        run = self.find(cmd)
        if run is None and cmd and "!" <= cmd[0] <= "@":
            run = self.find(cmd[1:])
            if run is not None and cmd[0] != self.address:
                return b""
        return run() if run else b"?\r"


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("path", nargs="?", default="/dev/ttyUSB0", help="where to link the port")
    p.add_argument("--baud", type=int, default=9600, help="the drive's baud rate")
    p.add_argument("--address", default="0", help="RS-485 address character")
    p.add_argument("--status", type=lambda s: int(s, 0), default=1, help="status bits (ASR)")
    p.add_argument("--inputs", type=lambda s: int(s, 0), default=0, help="input bits (DGI)")
    p.add_argument("--opcode", type=lambda s: int(s, 0), default=0x400, help="op-code (?OP)")
    p.add_argument("--faults", type=lambda s: [int(f, 0) for f in s.split(",")], default=[],
                   help="fault codes, newest first, e.g. 4,16 (sr4)")
    p.add_argument("--block", help="file holding the parameter block (default 182 zero bytes)")
    a = p.parse_args()
    drive = Drive(a)
    speed = getattr(termios, "B%d" % a.baud)

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.islink(a.path):
        os.remove(a.path)
    os.symlink(os.ttyname(slave), a.path)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("drive stand-in at", a.path, flush=True)
    buf = b""
    try:
        while True:
            ready = select.select([master], [], [], 0.1)[0]
            if drive.expect and time.monotonic() > drive.deadline:
                os.write(master, drive.download(b""))
                buf = b""
            if not ready:
                continue
            data = os.read(master, 4096)
            if termios.tcgetattr(slave)[5] != speed:
                buf = b""               # at another rate the bytes are noise
                continue
            buf += data
            while True:
                if drive.expect:
                    if len(buf) < drive.expect:
                        break
                    n = drive.expect
                    os.write(master, drive.download(buf[:n]))
                    buf = buf[n:]
                elif b"\r" in buf:
                    cmd, _, buf = buf.partition(b"\r")
                    os.write(master, drive.line(cmd.decode("latin-1")))
                else:
                    break
    finally:
        os.remove(a.path)


if __name__ == "__main__":
    main()
