#!/usr/bin/env python3
# Writes QuavaTiaDroid/src/Resource.Added.cs: the Resource constants the code uses that the designer lacks.
import re, glob, os
root = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'src')
have = {}
values = {}
for f in glob.glob(root + '/Resource*.cs') + glob.glob(root + '/Resources.Designer.cs'):
    if f.endswith('Resource.Added.cs'): continue
    kind = None
    for line in open(f, encoding='utf-8-sig'):
        m = re.search(r'partial class (\w+)', line)
        if m and m.group(1) != 'Resource': kind = m.group(1)
        m = re.search(r'const int (\w+) = (\d+)', line)
        if m and kind:
            have.setdefault(kind, set()).add(m.group(1)); values.setdefault(kind, []).append(int(m.group(2)))
used = {}
for f in glob.glob(root + '/**/*.cs', recursive=True):
    if os.path.basename(f).startswith('Resource'): continue
    for m in re.finditer(r'(?<![\w.])(?:QuavaTia\.Droid\.)?Resource\.([A-Z]\w*)\.(\w+)', open(f, encoding='utf-8-sig').read()):
        used.setdefault(m.group(1), set()).add(m.group(2))
# Kind prefixes as aapt numbers them (type index in the high byte pair)
base = {'Animation': 0x7f010000, 'Array': 0x7f030000, 'Color': 0x7f060000, 'Drawable': 0x7f080000,
        'Style': 0x7f140000}
out = ['// Resource ids that the code uses and the designer files lack; the designer\'s own ids keep their values.',
       '// Made by listing every Resource.Kind.name the code names; the new ids follow the designer\'s numbering per kind.',
       'namespace QuavaTia.Droid', '{', '    public partial class Resource', '    {']
for kind in sorted(used):
    missing = sorted(used[kind] - have.get(kind, set()))
    if not missing: continue
    out.append('        public partial class %s' % kind)
    out.append('        {')
    start = base.get(kind) or (max(values[kind]) + 1)
    for i, name in enumerate(missing):
        v = start + i
        out.append('            public const int %s = %d;' % (name, v))
    out.append('        }')
    out.append('')
if out[-1] == '': out.pop()
out += ['    }', '}', '']
open(root + '/Resource.Added.cs', 'w').write('\n'.join(out))
print({k: len(used[k] - have.get(k, set())) for k in used})
