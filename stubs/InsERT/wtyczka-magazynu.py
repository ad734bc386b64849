#!/usr/bin/python3
"""Makes a warehouse connector the warehouse module of the desktop program (045), as its plug-in configuration
expects: the connector's assemblies as rows of the program database's File table (the program downloads them into
its Plugins folder and loads them at start) and the module configuration "Alrizo" (IocSystemConfiguration) naming
the connector's loader as MagazynLoader. With --dodatek INTERFACE the files are an add-on instead: the module
configuration stays, and the plug-in configuration of the system "Alrizo" (PluginConfiguration) gets the class --loader
(of the first file) as that interface. It writes the program's database in the SQL Server stand-in's data folder
(stubs/SqlServer) through the stand-in's own T-SQL handling; the tables are made in the columns that XPO gives them
when the program has not made them yet.

    /usr/bin/python3 stubs/InsERT/wtyczka-magazynu.py --data DIR [--baza Alrizo] [--dodatek INTERFACE]
        [--loader Alrizo.DbMagazyn.SubiektMagazynLoader] [035_Alrizo/bin/Debug/net48/Alrizo.DbMagazyn.dll ...InsERT.dll]
"""
import argparse, datetime, os, sys
from xml.sax.saxutils import escape

tu = os.path.dirname(os.path.abspath(__file__))
sys.path.insert(0, os.path.join(tu, '..', 'SqlServer'))
import sqlserver

KONFIGURACJA = ('<?xml version="1.0" encoding="utf-16"?>\n<IocAlrizoConfiguration xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" '
                'xmlns:xsd="http://www.w3.org/2001/XMLSchema">\n  <MagazynLoader>\n    <AssemblyName>%s</AssemblyName>\n'
                '    <TypeName>%s</TypeName>\n  </MagazynLoader>\n</IocAlrizoConfiguration>')


def main():
    bin035 = os.path.join(tu, '..', '..', '035_Alrizo', 'bin', 'Debug', 'net48')
    ap = argparse.ArgumentParser(description="Makes a warehouse connector the desktop program's warehouse module")
    ap.add_argument('--data', required=True, help="the SQL Server stand-in's data folder")
    ap.add_argument('--baza', default='Alrizo', help="the program's database (Initial Catalog of its connection string)")
    ap.add_argument('--loader', default='Alrizo.DbMagazyn.SubiektMagazynLoader', help="the connector's IMagazynLoader class (the add-on's class)")
    ap.add_argument('--dodatek', help="the add-on's interface that --loader registers as (the module configuration stays)")
    ap.add_argument('pliki', nargs='*', default=[os.path.join(bin035, 'Alrizo.DbMagazyn.dll'), os.path.join(bin035, 'InsERT.dll')])
    a = ap.parse_args()
    s = sqlserver.Session(sqlserver.Server(a.data), a.baza)
    try:
        s.run_batch("IF OBJECT_ID('File') IS NULL CREATE TABLE [File] ([OID] int NOT NULL PRIMARY KEY, [FileData] varbinary(max) NULL, "
                    "[FileName] nvarchar(100) NULL, [ActualizationDate] datetime NULL, [OptimisticLockField] int NULL, [GCRecord] int NULL, [ObjectType] int NULL)")
        s.run_batch("IF OBJECT_ID('IocSystemConfiguration') IS NULL CREATE TABLE [IocSystemConfiguration] ([OID] int NOT NULL PRIMARY KEY, "
                    "[SystemName] nvarchar(100) NULL, [Configuration] nvarchar(max) NULL, [OptimisticLockField] int NULL, [GCRecord] int NULL, [ObjectType] int NULL)")
        for plik in a.pliki:
            nazwa = os.path.basename(plik)
            with open(plik, 'rb') as f:
                dane = f.read()
            s.run_batch('DELETE FROM [File] WHERE [FileName] = @n', {'@n': (nazwa, 'nvarchar(100)')})
            s.run_batch('INSERT INTO [File] ([OID], [FileData], [FileName], [ActualizationDate], [OptimisticLockField]) '
                        'SELECT IsNull(MAX([OID]), 0) + 1, @d, @n, @t, 0 FROM [File]',
                        {'@d': (dane, 'varbinary(max)'), '@n': (nazwa, 'nvarchar(100)'), '@t': (datetime.datetime.now(), 'datetime')})
        zestaw = os.path.splitext(os.path.basename(a.pliki[0]))[0]
        if a.dodatek:
            s.run_batch("IF OBJECT_ID('SystemConfiguration') IS NULL CREATE TABLE [SystemConfiguration] ([OID] int NOT NULL PRIMARY KEY, [Symbol] nvarchar(100) NULL, "
                        "[Name] nvarchar(100) NULL, [OptimisticLockField] int NULL, [GCRecord] int NULL, [ObjectType] int NULL)")
            s.run_batch("IF OBJECT_ID('PluginConfiguration') IS NULL CREATE TABLE [PluginConfiguration] ([OID] int NOT NULL PRIMARY KEY, [InstanceOf] nvarchar(100) NULL, "
                        "[AssemblyName] nvarchar(100) NULL, [TypeName] nvarchar(100) NULL, [IsActive] bit NULL, [System] int NULL, "
                        "[OptimisticLockField] int NULL, [GCRecord] int NULL, [ObjectType] int NULL)")
            s.run_batch("IF NOT EXISTS (SELECT * FROM [SystemConfiguration] WHERE [Symbol] = 'Alrizo' AND [GCRecord] IS NULL) INSERT INTO [SystemConfiguration] "
                        "([OID], [Symbol], [Name], [OptimisticLockField]) SELECT IsNull(MAX([OID]), 0) + 1, 'Alrizo', 'Alrizo', 0 FROM [SystemConfiguration]")
            s.run_batch('DELETE FROM [PluginConfiguration] WHERE [InstanceOf] = @i', {'@i': (a.dodatek, 'nvarchar(100)')})
            s.run_batch("INSERT INTO [PluginConfiguration] ([OID], [InstanceOf], [AssemblyName], [TypeName], [IsActive], [System], [OptimisticLockField]) "
                        "SELECT IsNull(MAX([OID]), 0) + 1, @i, @a, @t, 1, (SELECT MIN([OID]) FROM [SystemConfiguration] WHERE [Symbol] = 'Alrizo' AND [GCRecord] IS NULL), 0 "
                        "FROM [PluginConfiguration]", {'@i': (a.dodatek, 'nvarchar(100)'), '@a': (zestaw, 'nvarchar(100)'), '@t': (a.loader, 'nvarchar(100)')})
            print('Dodatek programu w bazie %s: %s jako %s (%s)' % (a.baza, a.loader, a.dodatek, ', '.join(os.path.basename(p) for p in a.pliki)))
            return
        xml = KONFIGURACJA % (escape(zestaw), escape(a.loader))
        s.run_batch("DELETE FROM [IocSystemConfiguration] WHERE [SystemName] = 'Alrizo'")
        s.run_batch("INSERT INTO [IocSystemConfiguration] ([OID], [SystemName], [Configuration], [OptimisticLockField]) "
                    "SELECT IsNull(MAX([OID]), 0) + 1, 'Alrizo', @x, 0 FROM [IocSystemConfiguration]", {'@x': (xml, 'nvarchar(max)')})
    except sqlserver.SqlError as e:
        sys.exit('Błąd: %s' % e)
    finally:
        s.close()
    print('Moduł magazynowy programu w bazie %s: %s (%s)' % (a.baza, a.loader, ', '.join(os.path.basename(p) for p in a.pliki)))


if __name__ == '__main__':
    main()
