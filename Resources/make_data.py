#!/usr/bin/env python3
"""Writes the game's data files under Resources/ (run from anywhere: python3 Resources/make_data.py).

* Datas/<name>.bytes from Datas/<name>.tsv, and Datas/sheetnames.bytes   (CResourceManager, CDataExcel)
* MapData/map0.bytes                                                    (CMapDataManager.LoadMapdata)
* animation files <path>.bytes                                          (CAniClipManager.LoadCMData)
* plain-text prefabs <path>.prefab: one component type name per line    (engine stand-in)
All binary data is little-endian; a string is BinaryWriter's form: 7-bit-encoded byte length + UTF-8.
"""
import os
import struct

ROOT = os.path.dirname(os.path.abspath(__file__))

SHEETS = ['uistring', 'equipname', 'WEAPON', 'HEAD', 'ARMOR', 'SHIELD', 'RING', 'ACCESORRY',
          'pet', 'boss', 'mobfileinfo', 'particleeffect', 'anieffect', 'achievement']


def i16(v): return struct.pack('<h', v)
def i32(v): return struct.pack('<i', v)
def f32(v): return struct.pack('<f', v)
def u8(v): return bytes([v])


def s(text):
    b = text.encode('utf-8')
    n, out = len(b), bytearray()
    while True:
        c, n = n & 0x7F, n >> 7
        out.append(c | (0x80 if n else 0))
        if not n:
            return bytes(out) + b


def put(path, data):
    full = os.path.join(ROOT, path)
    os.makedirs(os.path.dirname(full), exist_ok=True)
    with open(full, 'wb') as f:
        f.write(data)


# ---- sheets: Int32 col, col x String name, Int32 row, row x col x String cell (cell 0 = row key) ----
def read_tsv(name):
    with open(os.path.join(ROOT, 'Datas', name + '.tsv'), encoding='utf-8') as f:
        lines = [ln.rstrip('\r\n') for ln in f if ln.strip()]
    cols = lines[0].split('\t')
    rows = [ln.split('\t') for ln in lines[1:]]
    for r in rows:
        if len(r) != len(cols):
            raise SystemExit('%s.tsv: row %r has %d cells, header has %d' % (name, r[0], len(r), len(cols)))
    return cols, rows


def sheet(cols, rows):
    return (i32(len(cols)) + b''.join(s(c) for c in cols) + i32(len(rows))
            + b''.join(s(c) for r in rows for c in r))


# ---- map: legacy count, torch tiles, box tiles, mobs (tile, kind 0..4, group) ----
TORCHES = []                 # a torch needs the Prefab/etc/Torch prefab with a wired m_TorchObj
BOXES = [7]                  # chest animation Mobs/Datas/chest
MOBS = [(4, 0, 0), (6, 1, 0), (8, 2, 0), (10, 3, 0), (12, 0, 1), (14, 1, 1), (16, 2, 1), (18, 4, 1)]


def mapfile():
    return (i32(0) + i32(len(TORCHES)) + b''.join(map(i32, TORCHES)) + i32(len(BOXES))
            + b''.join(map(i32, BOXES)) + i32(len(MOBS)) + b''.join(i32(t) + i32(k) + i32(g) for t, k, g in MOBS))


# ---- animations (version 5: String node names, collider ID, missile channel; load type 0 = HERO) ----
VERSION = 5
MAX_FRAMES = 10


def keys(collider=None):
    """The 11 key channels, one key at frame 0 each; no img key, so nothing needs a sprite."""
    k0 = i16(1) + i32(0)
    o = i16(0)                                            # img: none
    o += k0 + f32(0) + f32(0)                             # pos
    o += k0 + f32(1) + f32(1)                             # scale
    o += k0 + f32(0)                                      # angle
    o += k0 + i16(0)                                      # order
    o += k0 + bytes([255, 255, 255])                      # color
    o += k0 + u8(255)                                     # alpha
    o += k0 + u8(0) + u8(0)                               # flip
    if collider:                                          # x, y (centre), w, h, ID
        o += k0 + b''.join(f32(v) for v in collider) + i32(0)
    else:
        o += i16(0)
    o += k0 + u8(1)                                       # visible
    o += i16(0)                                           # missile: none
    return o


def node(name, attack=False, collider=None, kids=()):
    return (s(name) + u8(0) + u8(1 if attack else 0) + u8(0) + keys(collider)
            + i32(-1) + i32(len(kids)) + b''.join(kids))


def anim(prefix, parts, clips, body=None, attack=None, attack_clips=()):
    """Every clip has the same nodes: <prefix>_root with a body-collider child and, if `attack`
    is given, an <prefix>_atk child that is an attack area only in `attack_clips`."""
    out = i16(VERSION) + u8(0) + s(prefix) + i32(len(parts)) + b''.join(s(p) for p in parts) + i32(len(clips))
    for c in clips:
        kids = []
        if body:
            kids.append(node(prefix + '_body', collider=body))
        if attack:
            on = c in attack_clips
            kids.append(node(prefix + '_atk', attack=on, collider=attack if on else None))
        out += s(c) + i32(MAX_FRAMES) + node(prefix + '_root', kids=kids)
    return out


ANIMATIONS = {
    # hero and fellow: parts 0..3 by eGearType, clips named by CHero (Play(4) on the loading screen = win)
    'Mobs/Datas/chr': anim('chr', ['weapon', 'head', 'body', 'shiled'],
                           ['idle', 'move', 'dead', 'stun', 'win', 'fly'],
                           body=(0, 50, 50, 100), attack=(40, 50, 60, 100), attack_clips=('move',)),
    # mobfileinfo mob0..mob3 = mob, mob4 = boss; clip 0 loops, clip 1 is the hit bounce
    'Mobs/Datas/mob': anim('mob', ['body'], ['idle', 'hit'], body=(0, 50, 60, 100)),
    'Mobs/Datas/boss': anim('boss', ['body'], ['idle', 'hit'], body=(0, 80, 100, 160)),
    'Mobs/Datas/chest': anim('chest', ['chest'], ['idle'], body=(0, 30, 60, 60)),
    # pet sheet filename pet0 -> Pets/pet0/pet0; CPet plays clip 1
    'Pets/pet0/pet0': anim('pet0', ['body', 'effect'], ['idle', 'move']),
    # anieffect rows
    'Effect/Datas/block': anim('block', ['eff'], ['play']),
    'Effect/Datas/dodge': anim('dodge', ['eff'], ['play']),
}

PREFABS = {
    'Prefab/etc/emenyHpBar': ['CHpBar'],
    'Prefab/etc/herohpara': ['CHpBar'],
    'Prefab/etc/superPowerBar': ['CSuperBar'],
    'Prefab/effect/particle': ['UnityEngine.ParticleSystem', 'CHeroParticle'],   # particleeffect.prefabs
}


def main():
    for name in SHEETS:
        put('Datas/%s.bytes' % name, sheet(*read_tsv(name)))
    put('Datas/sheetnames.bytes', i32(len(SHEETS)) + b''.join(s(n) for n in SHEETS))
    put('MapData/map0.bytes', mapfile())
    for path, data in ANIMATIONS.items():
        put(path + '.bytes', data)
    for path, lines in PREFABS.items():
        put(path + '.prefab', ('\n'.join(lines) + '\n').encode())
    print('wrote %d sheets, map0, %d animations, %d prefabs' % (len(SHEETS), len(ANIMATIONS), len(PREFABS)))


if __name__ == '__main__':
    main()
