#!/usr/bin/env python3
"""Makes the files the game ships in src/StreamingAssets from their plain sources in src/Data.

Each is XORed, byte i with key[i % len(key)], with the key its reader in the C# code names:
  TXGameLang.res.png   <- Data/TXGameLang.txt           key of Main.LoadTranslateConfig
  TXGame.res.png       <- zip of Data/TXGame/ (+ its files.txt)   key of GameManager.localEncryptSecret
  txgamecj1.unity3d    <- Data/txgamecj1.txt            key of GameLoader (scene "main")
  txgamecj2.unity3d    <- Data/txgamecj2.txt            key of Main.LoadAuditGameScene (scene "GameScene")
Run from the project root: python3 tools/pack.py
"""
import hashlib, os, zipfile, io

SRC = os.path.join('src', 'Data')
OUT = os.path.join('src', 'StreamingAssets')
LANG_KEY = 'XOR_KEY_PLACEHOLDER'
ZIP_KEY = 'YOUR_XOR_KEY'
MAIN_SCENE_KEY = 'YOUR_ENCRYPTION_KEY'
AUDIT_SCENE_KEY = 'XOR_KEY_PLACEHOLDER'


def xor(data, key):
    k = key.encode()
    return bytes(b ^ k[i % len(k)] for i, b in enumerate(data))


def write(name, data):
    with open(os.path.join(OUT, name), 'wb') as f:
        f.write(data)


def main():
    lang = xor(open(os.path.join(SRC, 'TXGameLang.txt'), 'rb').read(), LANG_KEY)
    write('TXGameLang.res.png', lang)
    write('txgamecj1.unity3d', xor(open(os.path.join(SRC, 'txgamecj1.txt'), 'rb').read(), MAIN_SCENE_KEY))
    write('txgamecj2.unity3d', xor(open(os.path.join(SRC, 'txgamecj2.txt'), 'rb').read(), AUDIT_SCENE_KEY))

    root = os.path.join(SRC, 'TXGame')
    files = sorted(os.path.relpath(os.path.join(d, f), root).replace(os.sep, '/')
                   for d, _, fs in os.walk(root) for f in fs if f != 'files.txt')
    lines = []
    for name in files:
        data = open(os.path.join(root, name), 'rb').read()
        lines.append('%s|%s|%d' % (name, hashlib.md5(data).hexdigest(), len(data)))
    # The translations sit beside the package; listing them lets Main check its copy.
    lines.append('TXGameLang.res.png|%s|%d' % (hashlib.md5(lang).hexdigest(), len(lang)))
    with open(os.path.join(root, 'files.txt'), 'w', newline='\n') as f:
        f.write('\n'.join(lines) + '\n')

    buf = io.BytesIO()
    with zipfile.ZipFile(buf, 'w', zipfile.ZIP_DEFLATED) as z:
        dirs = sorted({'/'.join(n.split('/')[:i]) + '/' for n in files for i in range(1, n.count('/') + 1)})
        for d in dirs:
            z.writestr(zipfile.ZipInfo(d), b'')
        for name in ['files.txt'] + files:
            info = zipfile.ZipInfo(name, date_time=(2020, 1, 1, 0, 0, 0))
            info.compress_type = zipfile.ZIP_DEFLATED
            z.writestr(info, open(os.path.join(root, name), 'rb').read())
    write('TXGame.res.png', xor(buf.getvalue(), ZIP_KEY))


if __name__ == '__main__':
    main()
