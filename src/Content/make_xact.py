#!/usr/bin/env python3
"""Writes the placeholder XACT audio that AudioComponent loads: Audio.xgs (global settings),
"Wave Bank.xwb" (one short tone a cue) and "Sound Bank.xsb" (each cue name to its wave).

No tool on Linux builds XACT projects, so the three files are written here byte by byte in the
layout that MonoGame's AudioEngine, WaveBank and SoundBank readers read. Run it from any folder:
    python3 src/Content/make_xact.py
"""
import math
import os
import struct

# Every cue the game plays, each with a pitch of its own (Hz).
CUES = [
    ("menu_scroll", 523), ("menu_select3", 659), ("menu_back", 440),
    ("mainmenutrack001", 262), ("actiontrack001", 294), ("actiontrack002", 330),
    ("actiontrack003", 349), ("bosstrack001", 196), ("explosion", 110), ("powerget", 880),
]
RATE, SECONDS = 22050, 0.4
HERE = os.path.dirname(os.path.abspath(__file__))


def tone(freq):
    """16-bit mono PCM sine with 10 ms fades, so it starts and ends without a click."""
    count, fade = int(RATE * SECONDS), int(RATE * 0.01)
    samples = []
    for i in range(count):
        gain = min(1.0, i / fade, (count - 1 - i) / fade)
        samples.append(int(12000 * gain * math.sin(2 * math.pi * freq * i / RATE)))
    return struct.pack("<%dh" % count, *samples)


def settings():
    """XGS: one category, "Default", with no instance limit at 0 dB; no variables or curves."""
    header_size, category = 77, struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0, 0xB4, 0x02)
    names = b"Default\0"
    cats, cat_names = header_size, header_size + len(category)
    end = cat_names + len(names)
    header = b"XGSF" + struct.pack("<HHHIIB", 46, 42, 0, 0, 0, 3)
    header += struct.pack("<7H", 1, 0, 0x16, 0x16, 0, 0, 0)
    header += struct.pack("<11I", cats, end, end, end, end, end, cat_names, end, end, end, end)
    assert len(header) == header_size
    return header + category + names


def wave_bank(waves):
    """XWB version 46: bank data, 24-byte entry records, then the PCM data of every entry."""
    header_size, data_size, entry_size = 52, 96, 24
    meta = header_size + data_size
    play = meta + entry_size * len(waves)
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)  # PCM, mono, 16 bit, align 2
    entries, offset = b"", 0
    for wave in waves:
        entries += struct.pack("<IIIIII", (len(wave) // 2) << 4, fmt, offset, len(wave), 0, 0)
        offset += len(wave)
    segments = [(header_size, data_size), (meta, len(entries)), (0, 0), (0, 0), (play, offset)]
    header = b"WBND" + struct.pack("<II", 46, 44)
    header += b"".join(struct.pack("<II", o, n) for o, n in segments)
    bank = struct.pack("<II", 0, len(waves)) + b"Wave Bank".ljust(64, b"\0")
    bank += struct.pack("<IIIII", entry_size, 0, 4, 0, 0) + b"\0" * 4
    assert len(header) == header_size and len(bank) == data_size
    return header + bank + entries + b"".join(waves)


def sound_bank():
    """XSB: one simple cue a name, each playing one simple sound of its wave in "Wave Bank"."""
    header_size, sound_size, cue_size = 74, 12, 5
    banks = header_size
    sounds = banks + 64
    cues = sounds + sound_size * len(CUES)
    names = cues + cue_size * len(CUES)
    name_table = b"".join(n.encode() + b"\0" for n, _ in CUES)
    none = 0xFFFFFFFF
    header = b"SDBK" + struct.pack("<HHHIIB", 46, 43, 0, 0, 0, 3)
    header += struct.pack("<HHHHBHHH", len(CUES), 0, 0, len(CUES), 1, len(CUES), len(name_table), 0)
    header += struct.pack("<10I", cues, none, names, none, none, none, banks, none, none, sounds)
    assert len(header) == header_size
    body = b"Wave Bank".ljust(64, b"\0")
    # flags, category 0, volume 0 dB, pitch 0, priority, filter, track, wave bank 0
    body += b"".join(struct.pack("<BHBhBHHB", 0, 0, 0xB4, 0, 0, 0, i, 0) for i in range(len(CUES)))
    body += b"".join(struct.pack("<BI", 0, sounds + sound_size * i) for i in range(len(CUES)))
    return header + body + name_table


def main():
    files = {"Audio.xgs": settings(), "Wave Bank.xwb": wave_bank([tone(f) for _, f in CUES]),
             "Sound Bank.xsb": sound_bank()}
    for name, data in files.items():
        with open(os.path.join(HERE, name), "wb") as out:
            out.write(data)


if __name__ == "__main__":
    main()
