#!/usr/bin/env python3
"""Writes the Entity Framework metadata (csdl, ssdl, msl) of 001_berdotnet's two object contexts
from the entity classes' EdmEntityType / EdmScalarProperty / EdmRelationship attributes and the
contexts' CreateObjectSet<T>("Set") calls. Run it again when an entity class changes:
    python3 tools/genedmx.py
"""
import glob, os, re
from xml.sax.saxutils import escape

SRC = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '001_berdotnet', 'src')
MODELS = [  # context file, container, csdl namespace, resource name
    ('BerCegEntities.Designer.cs', 'BerCegEntities', 'BerCegModel', 'BerCegdataModel'),
    ('BerKozosEntities.Designer.cs', 'BerKozosEntities', 'BerKozosModel', 'BerKozosDataModel'),
]
# CLR type -> (EDM type, SQL Server type, extra SSDL facets)
TYPES = {
    'String': ('String', 'nvarchar', ' MaxLength="4000"'), 'Int16': ('Int16', 'smallint', ''),
    'Int32': ('Int32', 'int', ''), 'Int64': ('Int64', 'bigint', ''), 'Byte': ('Byte', 'tinyint', ''),
    'Decimal': ('Decimal', 'decimal', ' Precision="18" Scale="4"'), 'Double': ('Double', 'float', ''),
    'Single': ('Single', 'real', ''), 'Boolean': ('Boolean', 'bit', ''), 'DateTime': ('DateTime', 'datetime', ''),
    'Byte[]': ('Binary', 'varbinary(max)', ''), 'Guid': ('Guid', 'uniqueidentifier', ''),
    'TimeSpan': ('Time', 'time', ''), 'DateTimeOffset': ('DateTimeOffset', 'datetimeoffset', ''),
}
# IDENTITY keys: no code sets them before an insert and the code reads them back after it, or no add path, import or
# transfer gives a new row one and none inserts explicit ones that other rows point to (or its own CREATE TABLE says identity).
IDENTITY = {
    'BerCegModel.AtalanySzamla.szamla_id', 'BerCegModel.BcegTevSzunet.szunet_azon', 'BerCegModel.Bcegadoz.adoz_azon',
    'BerCegModel.Beoszta.beosztas_azon', 'BerCegModel.DaIdokeret.daidokeretid', 'BerCegModel.EgyediParameter.egyedipar_azon',
    'BerCegModel.EmailCimzettek.cimzett_id', 'BerCegModel.Idokeret.keretazon', 'BerCegModel.KATAVall.vall_id',
    'BerCegModel.Telephely.telephely_id', 'BerCegModel.UJEUTorz.ujeu_azon', 'BerCegModel.Utemezheto.kod',
    'BerCegModel.kruser_ber.kruserid', 'BerCegModel.krusergroup_ber.krusergroupid',
    'BerKozosModel.Bexfej.kexfejid', 'BerKozosModel.Bexsor.range_id', 'BerKozosModel.EmailSablon.sablon_id',
    'BerKozosModel.Felh_Bexfej.kexfejid', 'BerKozosModel.Felh_Bexsor.range_id', 'BerKozosModel.Kozterj.kozter_azon',
    'BerKozosModel.MegjegyzesModosito.mod_azon', 'BerKozosModel.Onkente.onkent_azon',
    'BerCegModel.Adokedv.adokedv_azon', 'BerCegModel.AnyaKedv.anyakedv_azon', 'BerCegModel.DolgLetilt.dletilt_azon',
    # key parts that the CREATE TABLE statements of nyitowindows/wind_cegynyit.xaml.cs declare identity(1,1)
    'BerCegModel.AtalanyKiegy.kiegy_id', 'BerCegModel.DolgLetiltKorlat.dlkorlat_azon', 'BerCegModel.Nyilatk25.nyilatk_azon',
    'BerCegModel.Szulo30Kedv.szkedv_azon', 'BerCegModel.DolgAlkBeoszta.da_beoszt_azon', 'BerCegModel.UJEUOra.ujeurora_azon',
    'BerCegModel.Lakhata.lakhatas_azon', 'BerCegModel.SzfejLakhata.szlakhatas_azon',
    # serial parts of child keys that every add window, the import and the employee transfer leave 0
    'BerCegModel.Hazkedv.hkedv_azon', 'BerCegModel.Nyptag.nyptag_azon', 'BerCegModel.Kedvez.kedvez_azon', 'BerCegModel.GyedIdo.gyed_azon',
    'BerCegModel.DolgMegj.megj_azon', 'BerCegModel.DolgAlkMegj.megj_azon', 'BerCegModel.DolgKep.kep_azon',
    'BerCegModel.DolgLetiltFelbont.dlfelbont_azon', 'BerCegModel.DolgLetiltSzunet.lszunet_azon', 'BerCegModel.DolgLetiltMasutt.megfiz_azon',
    'BerCegModel.BDolgszak.bdsz_azon', 'BerCegModel.Bakhmin.hmin_azon', 'BerCegModel.Dolgonkent.donkent_azon',
    'BerCegModel.Bertam.btam_id', 'BerCegModel.Tamtanf.tanf_id', 'BerCegModel.Koltsterit.kolts_azon', 'BerCegModel.Mteremt.mt_id',
    'BerCegModel.Tartosalla.tall_id', 'BerCegModel.Tartostav.ttav_id', 'BerCegModel.Efoglalk.ef_azon',
}
# Identity seeds other than 1, as the CREATE TABLE statements of wind_cegynyit give them: the custom task codes start at
# 100, the codes below are the program's own tasks.
SEEDS = {'Utemezheto.kod': 100}
# Tables whose name the entity type shortened (the CREATE TABLE statements of wind_cegynyit and the table lists of
# wind_parameterment name them); the rest are named as their entity types.
TABLES = {'EUTorz': 'EUTorzs', 'AtalanyBevetelBonta': 'AtalanyBevetelBontas', 'Beoszta': 'Beosztas', 'DolgAlkBeoszta': 'DolgAlkBeosztas',
          'Lakhata': 'Lakhatas', 'LakhatasBonta': 'LakhatasBontas', 'SzfejLakhata': 'SzfejLakhatas', 'UJEUTorz': 'UJEUTorzs'}
# Columns whose property the entity type renamed (wind_cegynyit's CREATE TABLE Feladat names the column feladat).
COLUMNS = {'Feladat.feladat1': 'feladat'}
ALIAS = {'string': 'String', 'short': 'Int16', 'int': 'Int32', 'long': 'Int64', 'byte': 'Byte', 'decimal': 'Decimal',
         'double': 'Double', 'float': 'Single', 'bool': 'Boolean', 'byte[]': 'Byte[]'}


def clr(t):
    t = t.replace('global::', '').replace('System.', '').replace(' ', '')
    nullable = False
    m = re.match(r'Nullable<(.+)>$', t) or re.match(r'(.+)\?$', t)
    if m:
        t, nullable = m.group(1), True
    return ALIAS.get(t, t), nullable


def compiled_sources():
    proj = open(os.path.join(SRC, 'berdotnet.csproj'), encoding='utf-8').read()
    removed = [r.replace('\\', '/') for r in re.findall(r'<Compile Remove="([^"]+)"', proj)]
    for path in glob.glob(os.path.join(SRC, '**', '*.cs'), recursive=True):
        rel = os.path.relpath(path, SRC).replace('\\', '/')
        if rel.split('/')[0] in ('bin', 'obj') or any(
                rel.startswith(r[:-2]) if r.endswith('/**') else rel == r for r in removed):
            continue
        yield open(path, encoding='utf-8-sig').read()


def parse(texts):
    entities, relationships = {}, []  # (ns, name) -> {cls, props, navs}
    attr = r'(?:global::)?(?:System\.Data\.Entity\.Core\.Objects\.DataClasses\.)?%s(?:Attribute)?\(([^)]*)\)'
    member = r'[^;{]*?public\s+([\w.:\[\]?]+(?:<[^>]*>)?)\s+(\w+)'
    for text in texts:
        for m in re.finditer(r'\[\s*assembly:\s*(?:global::)?(?:System\.Data\.Entity\.Core\.Objects\.DataClasses\.)?EdmRelationship(?:Attribute)?\((.*?)\)\]', text):
            relationships.append(m.group(1))
        for m in re.finditer(attr % 'EdmEntityType', text):
            args = dict(re.findall(r'(\w+)\s*=\s*@?"([^"]*)"', m.group(1)))
            cm = re.compile(r'class\s+(\w+)').search(text, m.end())
            body_start = text.index('{', cm.end())
            depth, i = 0, body_start
            while True:
                depth += {'{': 1, '}': -1}.get(text[i], 0)
                if depth == 0:
                    break
                i += 1
            body = text[body_start:i]
            props = []
            for p in re.finditer((attr % 'EdmScalarProperty') + member, body):
                a = p.group(1)
                t, nullable = clr(p.group(2))
                key = re.search(r'EntityKeyProperty\s*=\s*true', a) is not None
                isnull = re.search(r'IsNullable\s*=\s*(true|false)', a)
                nullable = (isnull.group(1) == 'true') if isnull else nullable
                props.append((p.group(3), t, nullable, key))
            navs = [(n.group(1), n.group(2), n.group(4)) for n in re.finditer(
                (attr % 'EdmRelationshipNavigationProperty').replace(r'\(([^)]*)\)', r'\("[^"]*",\s*"([^"]*)",\s*"([^"]*)"\)') + member, body)]
            entities[(args['NamespaceName'], args['Name'])] = {'cls': cm.group(1), 'props': props, 'navs': navs}
    return entities, relationships


def relationship(args):
    """EdmRelationship(ns, name, role1, mult1, type1, role2, mult2, type2[, isFk])."""
    parts = [p.strip() for p in re.split(r',(?![^()]*\))', args)]
    s = lambda v: v.strip('@"')
    mult = lambda v: {'One': '1', 'ZeroOrOne': '0..1', 'Many': '*'}[v.split('.')[-1]]
    typ = lambda v: re.search(r'typeof\(([\w.:]+)\)', v).group(1).split('.')[-1]
    return s(parts[0]), s(parts[1]), [(s(parts[2]), mult(parts[3]), typ(parts[4])), (s(parts[5]), mult(parts[6]), typ(parts[7]))]


def write(ctxfile, container, ns, res, entities, relationships):
    ctx = open(os.path.join(SRC, ctxfile), encoding='utf-8-sig').read()
    sets = re.findall(r'CreateObjectSet<(\w+)>\("(\w+)"\)', ctx)
    bycls = {e['cls']: (name, e) for (n, name), e in entities.items() if n == ns}
    store = ns + '.Store'
    csdl, ssdl, msl = [], [], []
    used = []
    for cls, setname in sets:
        name, e = bycls[cls]
        used.append((setname, name, e))
    rels = [relationship(r) for r in relationships]
    rels = [r for r in rels if r[0] == ns]
    bytype = {e['cls']: name for _, name, e in used}
    for setname, name, e in used:
        keys = ''.join('<PropertyRef Name="%s" />' % p[0] for p in e['props'] if p[3])
        col = lambda p: COLUMNS.get(name + '.' + p[0], p[0])
        ident = lambda p, attr: (' %sStoreGeneratedPattern="Identity"' % attr) if '%s.%s.%s' % (ns, name, p[0]) in IDENTITY else ''
        cprops = ''.join('<Property Name="%s" Type="%s" Nullable="%s"%s />' % (p[0], TYPES[p[1]][0], str(p[2]).lower(), ident(p, 'annotation:'))
                         for p in e['props'])
        navs = ''.join('<NavigationProperty Name="%s" Relationship="%s.%s" FromRole="%s" ToRole="%s" />' % (
            prop, ns, relname, next(r[2][0][0] if r[2][1][0] == role else r[2][1][0] for r in rels if r[1] == relname), role)
            for relname, role, prop in e['navs'])
        csdl.append('<EntityType Name="%s"><Key>%s</Key>%s%s</EntityType>' % (name, keys, cprops, navs))
        sprops = ''.join('<Property Name="%s" Type="%s"%s Nullable="%s"%s />' % (col(p), TYPES[p[1]][1], TYPES[p[1]][2], str(p[2]).lower(), ident(p, ''))
                         for p in e['props'])
        ssdl.append('<EntityType Name="%s"><Key>%s</Key>%s</EntityType>' % (name, ''.join('<PropertyRef Name="%s" />' % col(p) for p in e['props'] if p[3]), sprops))
        msl.append('<EntitySetMapping Name="%s"><EntityTypeMapping TypeName="%s.%s"><MappingFragment StoreEntitySet="%s">%s</MappingFragment></EntityTypeMapping></EntitySetMapping>' % (
            setname, ns, name, name, ''.join('<ScalarProperty Name="%s" ColumnName="%s" />' % (p[0], col(p)) for p in e['props'])))
    csets = ''.join('<EntitySet Name="%s" EntityType="%s.%s" />' % (s, ns, n) for s, n, _ in used)
    ssets = ''.join('<EntitySet Name="%s" EntityType="%s.%s" Schema="dbo" Table="%s" />' % (n, store, n, TABLES.get(n, n)) for _, n, _ in used)
    setof = {bytype[c]: s for c, s in sets}
    for _, relname, ends in rels:
        (r1, m1, t1), (r2, m2, t2) = ends
        t1, t2 = bytype[t1], bytype[t2]
        ends_xml = '<End Role="%s" Type="%s.%s" Multiplicity="%s" /><End Role="%s" Type="%s.%s" Multiplicity="%s" />' % (r1, ns, t1, m1, r2, ns, t2, m2)
        pkeys = [p[0] for _, n, e in used if n == t1 for p in e['props'] if p[3]]
        dep = [p[0] for _, n, e in used if n == t2 for p in e['props'] if p[0] in pkeys]
        constraint = '<ReferentialConstraint><Principal Role="%s">%s</Principal><Dependent Role="%s">%s</Dependent></ReferentialConstraint>' % (
            r1, ''.join('<PropertyRef Name="%s" />' % k for k in pkeys), r2, ''.join('<PropertyRef Name="%s" />' % k for k in dep))
        csdl.append('<Association Name="%s">%s%s</Association>' % (relname, ends_xml, constraint))
        ssdl.append('<Association Name="%s">%s%s</Association>' % (relname, ends_xml.replace(ns + '.', store + '.'), constraint))
        csets += '<AssociationSet Name="%s" Association="%s.%s"><End Role="%s" EntitySet="%s" /><End Role="%s" EntitySet="%s" /></AssociationSet>' % (
            relname, ns, relname, r1, setof[t1], r2, setof[t2])
        ssets += '<AssociationSet Name="%s" Association="%s.%s"><End Role="%s" EntitySet="%s" /><End Role="%s" EntitySet="%s" /></AssociationSet>' % (
            relname, store, relname, r1, t1, r2, t2)
    out = lambda ext, xml: open(os.path.join(SRC, res + '.' + ext), 'w', encoding='utf-8').write(
        '<?xml version="1.0" encoding="utf-8"?>\n' + xml.replace('><', '>\n<') + '\n')
    out('csdl', '<Schema Namespace="%s" Alias="Self" xmlns="http://schemas.microsoft.com/ado/2009/11/edm" '
                'xmlns:annotation="http://schemas.microsoft.com/ado/2009/02/edm/annotation">'
                '<EntityContainer Name="%s">%s</EntityContainer>%s</Schema>' % (ns, container, csets, ''.join(csdl)))
    out('ssdl', '<Schema Namespace="%s" Alias="Self" Provider="System.Data.SqlClient" ProviderManifestToken="2008" '
                'xmlns="http://schemas.microsoft.com/ado/2009/11/edm/ssdl"><EntityContainer Name="%sStoreContainer">%s</EntityContainer>%s</Schema>'
        % (store, ns, ssets, ''.join(ssdl)))
    out('msl', '<Mapping Space="C-S" xmlns="http://schemas.microsoft.com/ado/2009/11/mapping/cs">'
               '<EntityContainerMapping StorageEntityContainer="%sStoreContainer" CdmEntityContainer="%s">%s</EntityContainerMapping></Mapping>'
        % (ns, container, ''.join(msl)))
    print('%s: %d sets, %d associations' % (res, len(used), len(rels)))


# The schema scripts that wind_cegynyit runs on a new or opened database (MainWindow turns them into .bql at start).
SCRIPTS = {'BerCegdataModel': 'berdotnetdbc.sql', 'BerKozosDataModel': 'berdotnetkozosdbc.sql'}


def jogkodok():
    """The right codes: the rows of ujogok.Jogok and the codes that JogaVan is asked for."""
    kodok = set(int(k) for k in re.findall(r'\{\s*"[^"]*"\s*,\s*"(\d+)"', open(os.path.join(SRC, 'ujogok.cs'), encoding='utf-8-sig').read()))
    for text in compiled_sources():
        kodok.update(int(k) for k in re.findall(r'ujogok\.JogaVanV?\((?:[\w.]+,\s*)?(?:\(short\)\s*)?(\d+)\)', text))
    return sorted(kodok)


def first_login():
    """User group 1 with every right and the user Tulajdonos in it with an empty password (wind_login's default
    name; UserAdatKiolvasUj compares the password as stored), each only when the table lacks it."""
    return ('IF NOT EXISTS (SELECT * FROM [dbo].[krusergroup_ber] WHERE [krusergroupid] = 1)\nBEGIN\n'
            'SET IDENTITY_INSERT [dbo].[krusergroup_ber] ON\n'
            "INSERT INTO [dbo].[krusergroup_ber] ([krusergroupid], [ugnev]) VALUES (1, N'Tulajdonos')\n"
            'SET IDENTITY_INSERT [dbo].[krusergroup_ber] OFF\n'
            'INSERT INTO [dbo].[krgrjog_ber] ([krusergroupid], [jog]) SELECT 1, j.jog FROM (VALUES %s) AS j(jog)\n'
            '    WHERE NOT EXISTS (SELECT * FROM [dbo].[krgrjog_ber] g WHERE g.[krusergroupid] = 1 AND g.[jog] = j.jog)\nEND\nGO\n'
            'IF NOT EXISTS (SELECT * FROM [dbo].[kruser_ber])\n'
            "INSERT INTO [dbo].[kruser_ber] ([krusergroupid], [krusernev], [accnev], [jelszo]) VALUES (1, N'Tulajdonos', N'Tulajdonos', N'')\nGO\n"
            % ', '.join('(%d)' % k for k in jogkodok()))


def script(res):
    """T-SQL creating every table of the SSDL that is missing, with its columns, key, identity and foreign keys."""
    ssdl = open(os.path.join(SRC, res + '.ssdl'), encoding='utf-8').read()
    tables = dict(re.findall(r'<EntitySet Name="(\w+)" EntityType="[\w.]+" Schema="dbo" Table="(\w+)" />', ssdl))
    out = ['-- Generated by tools/genedmx.py from %s.ssdl: each table is created only when it is missing.\n' % res]
    for name, body in re.findall(r'<EntityType Name="(\w+)">\n(.*?)</EntityType>', ssdl, re.S):
        keys = re.findall(r'<PropertyRef Name="(\w+)" />', body)
        cols = []
        for col, typ, attrs in re.findall(r'<Property Name="(\w+)" Type="([\w()]+)"([^/]*)/>', body):
            facet = re.search(r'MaxLength="(\d+)"', attrs) or re.search(r'Precision="(\d+)" Scale="(\d+)"', attrs)
            typ += '(%s)' % ','.join(facet.groups()) if facet else ''
            cols.append('    [%s] %s%s%s' % (col, typ, ' IDENTITY(%d,1)' % SEEDS.get(name + '.' + col, 1) if 'StoreGeneratedPattern="Identity"' in attrs else '',
                                            ' NULL' if 'Nullable="true"' in attrs else ' NOT NULL'))
        cols.append('    PRIMARY KEY (%s)' % ', '.join('[%s]' % k for k in keys))
        out.append("IF OBJECT_ID(N'[dbo].[%s]', N'U') IS NULL\nCREATE TABLE [dbo].[%s] (\n%s\n)\nGO\n" % (tables[name], tables[name], ',\n'.join(cols)))
    for fk, body in re.findall(r'<Association Name="(\w+)">(.*?)</Association>', ssdl, re.S):
        ends = dict(re.findall(r'<End Role="(\w+)" Type="[\w.]+\.(\w+)"', body))
        (prole, pkeys), (drole, dkeys) = re.findall(r'<(?:Principal|Dependent) Role="(\w+)">(.*?)</(?:Principal|Dependent)>', body, re.S)
        cols = lambda k: ', '.join('[%s]' % c for c in re.findall(r'Name="(\w+)"', k))
        out.append("IF OBJECT_ID(N'[dbo].[%s]', N'F') IS NULL\nALTER TABLE [dbo].[%s] ADD CONSTRAINT [%s] FOREIGN KEY (%s) REFERENCES [dbo].[%s] (%s)\nGO\n"
                   % (fk, tables[ends[drole]], fk, cols(dkeys), tables[ends[prole]], cols(pkeys)))
    if res == 'BerCegdataModel':
        out.append(first_login())
    open(os.path.join(SRC, SCRIPTS[res]), 'w', encoding='utf-8', newline='\r\n').write('\n'.join(out))


if __name__ == '__main__':
    entities, relationships = parse(list(compiled_sources()))
    for model in MODELS:
        write(*model, entities=entities, relationships=relationships)
        script(model[3])
