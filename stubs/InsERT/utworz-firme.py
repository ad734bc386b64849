#!/usr/bin/python3
"""Creates a company database of the InsERT stand-in (stubs/InsERT) in the data folder of the SQL Server
stand-in (stubs/SqlServer): runs T-SQL scripts (batches split by GO lines) in the named database through the
stand-in's own T-SQL handling, as a client connected to it would: by default the structure (firma-gt.sql) and
the example company's data (firma-gt-dane.sql).

    /usr/bin/python3 stubs/InsERT/utworz-firme.py --data DIR --baza NAZWA [firma-gt.sql moje-dane.sql]
"""
import argparse, os, re, sys

sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'SqlServer'))
import sqlserver


def main():
    ap = argparse.ArgumentParser(description='Creates a company database on the SQL Server stand-in from a T-SQL script')
    ap.add_argument('--data', required=True, help="the SQL Server stand-in's data folder")
    ap.add_argument('--baza', required=True, help='the company database (the name the programs are given)')
    tu = os.path.dirname(os.path.abspath(__file__))
    ap.add_argument('skrypty', nargs='*', default=[os.path.join(tu, 'firma-gt.sql'), os.path.join(tu, 'firma-gt-dane.sql')])
    a = ap.parse_args()
    os.makedirs(a.data, exist_ok=True)
    if os.path.exists(os.path.join(a.data, a.baza + '.sqlite')):
        sys.exit('Baza %s już istnieje w %s' % (a.baza, a.data))
    partie = []
    for skrypt in a.skrypty:
        with open(skrypt, encoding='utf-8') as f:
            partie += re.split(r'^\s*GO\s*$', f.read(), flags=re.M | re.I)
    sesja = sqlserver.Session(sqlserver.Server(a.data), a.baza)
    try:
        for partia in partie:
            if partia.strip():
                sesja.run_batch(partia)
    except sqlserver.SqlError as e:
        sys.exit('Błąd skryptu: %s' % e)
    finally:
        sesja.close()
    print('Utworzono bazę %s w %s' % (a.baza, a.data))


if __name__ == '__main__':
    main()
