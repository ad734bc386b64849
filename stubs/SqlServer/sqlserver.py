#!/usr/bin/python3
"""SQL Server stand-in for Alrizo (stands in for Microsoft SQL Server, a host program).

A TDS 7.4 listener on a TCP port of this machine that takes any SQL login and hands each statement to
SQLite (Python's sqlite3) after translating it from T-SQL with the sqlglot transpiler. One SQLite file
per SQL Server database lives in the data folder; database-qualified names reach the other files by
ATTACH. The T-SQL control flow that SQLite lacks (batches with IF/WHILE/DECLARE/SET, stored procedures,
sp_executesql, transactions) is run here statement by statement; DDL that SQLite spells differently
(IDENTITY, ALTER COLUMN, defaults, indexes) is rewritten; the catalog views the callers read
(sysobjects, sys.*, INFORMATION_SCHEMA, sysprocesses) are built from SQLite's own catalog.

    /usr/bin/python3 stubs/SqlServer/sqlserver.py [--port 1433] [--data DIR]
"""
import argparse, datetime, decimal, os, re, socket, socketserver, sqlite3, struct, sys, threading, uuid
import sqlglot
from sqlglot import exp
from sqlglot.dialects.tsql import TSQL
from sqlglot.dialects.sqlite import SQLite

# ---------------------------------------------------------------- dialects

KEEP = {'CHARINDEX', 'DATEADD', 'DATEDIFF', 'DATENAME', 'DATEPART', 'GETDATE', 'SYSDATETIME', 'LEN',
        'REPLICATE', 'FORMAT', 'EOMONTH', 'IIF', 'LEFT', 'RIGHT'}


class TS(TSQL):
    """T-SQL as sqlglot reads it, with the date and string functions left by name for this server's own."""
    class Parser(TSQL.Parser):
        FUNCTIONS = {k: v for k, v in TSQL.Parser.FUNCTIONS.items() if k not in KEEP}
        FUNCTION_PARSERS = {k: v for k, v in TSQL.Parser.FUNCTION_PARSERS.items() if k != 'CONVERT'}


class LT(SQLite):
    class Generator(SQLite.Generator):
        TRANSFORMS = {**SQLite.Generator.TRANSFORMS,
                      exp.National: lambda self, e: self.sql(e, 'this')}


def parse(sql):
    return sqlglot.parse_one(sql, read=TS)


# ---------------------------------------------------------------- values

def fmt_dt(d):
    if isinstance(d, datetime.datetime):
        return d.strftime('%Y-%m-%d %H:%M:%S.') + '%03d' % (d.microsecond // 1000)
    return d.strftime('%Y-%m-%d 00:00:00.000')


DT_RE = re.compile(r'\s*(\d{4})-?(\d\d)-?(\d\d)(?:[ T](\d\d?):(\d\d)(?::(\d\d)(?:\.(\d+))?)?)?\s*$')
TIME_RE = re.compile(r'\s*(\d\d?):(\d\d)(?::(\d\d)(?:\.(\d+))?)?\s*$')


def to_dt(v):
    if v is None or isinstance(v, datetime.datetime):
        return v
    if isinstance(v, (int, float)):
        return datetime.datetime(1900, 1, 1) + datetime.timedelta(days=v)
    s = str(v)
    m = DT_RE.match(s)
    if m:
        y, mo, d, h, mi, se, fr = m.groups()
        return datetime.datetime(int(y), int(mo), int(d), int(h or 0), int(mi or 0), int(se or 0),
                                 int(((fr or '0') + '000000')[:6]))
    m = TIME_RE.match(s)
    if m:
        h, mi, se, fr = m.groups()
        return datetime.datetime(1900, 1, 1, int(h), int(mi), int(se or 0), int(((fr or '0') + '000000')[:6]))
    raise ValueError('Conversion failed when converting date and/or time from character string.')


def to_num(v):
    if isinstance(v, (int, float)) or v is None:
        return v
    s = str(v).strip()
    try:
        return int(s)
    except ValueError:
        try:
            return float(s)
        except ValueError:
            raise ValueError("Conversion failed when converting the varchar value '%s' to data type int." % s)


UNITS = {'year': 'year', 'yy': 'year', 'yyyy': 'year', 'quarter': 'quarter', 'qq': 'quarter', 'q': 'quarter',
         'month': 'month', 'mm': 'month', 'm': 'month', 'dayofyear': 'dayofyear', 'dy': 'dayofyear', 'y': 'dayofyear',
         'day': 'day', 'dd': 'day', 'd': 'day', 'week': 'week', 'wk': 'week', 'ww': 'week', 'weekday': 'weekday',
         'dw': 'weekday', 'hour': 'hour', 'hh': 'hour', 'minute': 'minute', 'mi': 'minute', 'n': 'minute',
         'second': 'second', 'ss': 'second', 's': 'second', 'millisecond': 'millisecond', 'ms': 'millisecond'}
SECS = {'day': 86400, 'hour': 3600, 'minute': 60, 'second': 1, 'millisecond': 0.001, 'week': 604800}


def f_dateadd(unit, n, d):
    if n is None or d is None:
        return None
    u, d, n = UNITS[unit.lower()], to_dt(d), to_num(n)
    if u in ('year', 'quarter', 'month'):
        months = int(n) * {'year': 12, 'quarter': 3, 'month': 1}[u]
        y, m = divmod(d.month - 1 + months, 12)
        import calendar
        day = min(d.day, calendar.monthrange(d.year + y, m + 1)[1])
        return fmt_dt(d.replace(year=d.year + y, month=m + 1, day=day))
    return fmt_dt(d + datetime.timedelta(seconds=int(n) * SECS['day' if u == 'dayofyear' or u == 'weekday' else u]))


def f_datediff(unit, a, b):
    if a is None or b is None:
        return None
    u, a, b = UNITS[unit.lower()], to_dt(a), to_dt(b)
    if u == 'year':
        return b.year - a.year
    if u == 'quarter':
        return (b.year - a.year) * 4 + (b.month - 1) // 3 - (a.month - 1) // 3
    if u == 'month':
        return (b.year - a.year) * 12 + b.month - a.month
    if u in ('day', 'dayofyear', 'weekday'):
        return (b.date() - a.date()).days
    if u == 'week':
        return ((b.date() - a.date()).days + (a.weekday() + 1) % 7) // 7
    trunc = {'hour': '%Y%m%d%H', 'minute': '%Y%m%d%H%M', 'second': '%Y%m%d%H%M%S'}
    if u in trunc:
        a2 = datetime.datetime.strptime(a.strftime(trunc[u]), trunc[u])
        b2 = datetime.datetime.strptime(b.strftime(trunc[u]), trunc[u])
        return int((b2 - a2).total_seconds() // SECS[u])
    return int((b - a).total_seconds() * 1000)


def f_datepart(unit, d):
    if d is None:
        return None
    u, d = UNITS[unit.lower()], to_dt(d)
    return {'year': d.year, 'quarter': (d.month - 1) // 3 + 1, 'month': d.month, 'day': d.day,
            'dayofyear': d.timetuple().tm_yday, 'week': int(d.strftime('%U')) + 1, 'weekday': (d.weekday() + 1) % 7 + 1,
            'hour': d.hour, 'minute': d.minute, 'second': d.second, 'millisecond': d.microsecond // 1000}[u]


def f_add(a, b):
    """T-SQL '+': numbers add, strings join."""
    if a is None or b is None:
        return None
    if isinstance(a, str) and isinstance(b, str):
        return a + b
    if isinstance(a, bytes) and isinstance(b, bytes):
        return a + b
    if isinstance(a, str) and DT_RE.match(a) and not isinstance(b, str):
        return fmt_dt(to_dt(a) + datetime.timedelta(days=b))
    return to_num(a) + to_num(b)


STYLES = {120: '%Y-%m-%d %H:%M:%S', 121: '%Y-%m-%d %H:%M:%S.%f', 23: '%Y-%m-%d', 112: '%Y%m%d', 104: '%d.%m.%Y',
          108: '%H:%M:%S', 102: '%Y.%m.%d', 103: '%d/%m/%Y', 126: '%Y-%m-%dT%H:%M:%S.%f'}


def f_cast(v, t, length=None, style=None):
    """CAST/CONVERT to a T-SQL type, with the result kept in the form this server stores it."""
    if v is None:
        return None
    t = t.upper()
    if length is not None and t in ('VARCHAR', 'NVARCHAR', 'CHAR', 'NCHAR'):
        if style in STYLES and isinstance(v, str) and DT_RE.match(v):
            v = to_dt(v).strftime(STYLES[style])
            v = v[:-3] if STYLES[style].endswith('%f') else v
        return f_cast(v, t)[:length] if length > 0 else f_cast(v, t)
    if t in ('DATETIME', 'DATETIME2', 'SMALLDATETIME', 'DATE', 'TIME'):
        d = to_dt(v)
        return d.strftime('%Y-%m-%d') if t == 'DATE' else d.strftime('%H:%M:%S') if t == 'TIME' else fmt_dt(d)
    if t == 'BIT':
        return 1 if to_num(v) else 0
    if t in ('INT', 'INTEGER', 'BIGINT', 'SMALLINT', 'TINYINT'):
        return int(to_num(v))
    if t in ('DECIMAL', 'NUMERIC', 'FLOAT', 'REAL', 'MONEY', 'SMALLMONEY'):
        return float(to_num(v))
    if t == 'UNIQUEIDENTIFIER':
        return str(uuid.UUID(str(v))).upper()
    if t in ('VARBINARY', 'BINARY', 'IMAGE'):
        return v if isinstance(v, bytes) else str(v).encode('utf-16-le')
    if isinstance(v, float) and v == int(v):
        return str(int(v)) if abs(v) < 1e15 else str(v)
    return str(v)


def f_charindex(sub, s, start=1):
    if sub is None or s is None:
        return None
    return s.lower().find(sub.lower(), max(int(start) - 1, 0)) + 1


def udfs(con):
    now = lambda: fmt_dt(datetime.datetime.now())
    for name, n, f in [
        ('GETDATE', 0, now), ('SYSDATETIME', 0, now), ('CURRENT_TIMESTAMP', 0, now),
        ('GETUTCDATE', 0, lambda: fmt_dt(datetime.datetime.utcnow())),
        ('NEWID', 0, lambda: str(uuid.uuid4()).upper()), ('DATEADD', 3, f_dateadd), ('DATEDIFF', 3, f_datediff),
        ('DATEPART', 2, f_datepart), ('TADD', 2, f_add), ('TCAST', 2, f_cast), ('TCAST', 3, f_cast), ('TCAST', 4, f_cast), ('CHARINDEX', 2, f_charindex),
        ('CHARINDEX', 3, f_charindex), ('LEN', 1, lambda s: None if s is None else len(str(s).rstrip(' '))),
        ('TLEFT', 2, lambda s, n: None if s is None else str(s)[:int(n)]),
        ('TRIGHT', 2, lambda s, n: None if s is None else (str(s)[-int(n):] if int(n) else '')),
        ('REPLICATE', 2, lambda s, n: None if s is None else s * int(n)),
        ('YEAR', 1, lambda d: f_datepart('year', d)), ('MONTH', 1, lambda d: f_datepart('month', d)),
        ('DAY', 1, lambda d: f_datepart('day', d)), ('SPACE', 1, lambda n: ' ' * int(n)),
        ('STR', 1, lambda v: None if v is None else '%10d' % round(v)),
        ('ISNUMERIC', 1, lambda v: int(v is not None and re.match(r'^\s*[-+]?(\d+\.?\d*|\.\d+)\s*$', str(v)) is not None)),
        ('SQUARE', 1, lambda v: None if v is None else v * v), ('FLOOR', 1, lambda v: None if v is None else int(v // 1)),
        ('CEILING', 1, lambda v: None if v is None else -int(-v // 1)), ('POWER', 2, lambda a, b: None if a is None else a ** b),
        ('IIF', 3, lambda c, a, b: a if c else b), ('LTRIM', 1, lambda s: None if s is None else str(s).lstrip(' ')),
        ('RTRIM', 1, lambda s: None if s is None else str(s).rstrip(' ')),
        ('DATALENGTH', 1, lambda v: None if v is None else len(v) if isinstance(v, bytes) else len(str(v)) * 2),
        ('REVERSE', 1, lambda s: None if s is None else str(s)[::-1]), ('NEWSEQUENTIALID', 0, lambda: str(uuid.uuid4()).upper()),
        ('CONCAT', -1, lambda *a: ''.join(cast_text(x) for x in a if x is not None))]:
        con.create_function(name, n, f, deterministic=name not in ('GETDATE', 'SYSDATETIME', 'NEWID', 'GETUTCDATE', 'NEWSEQUENTIALID'))
    con.create_collation('NOCASE', lambda a, b: (a.lower() > b.lower()) - (a.lower() < b.lower()))


# ---------------------------------------------------------------- T-SQL batch parsing

TOKEN = re.compile(r"""(?P<ws>\s+|--[^\n]*|/\*.*?\*/)|(?P<str>[Nn]?'(?:[^']|'')*')|(?P<qid>\[(?:[^\]]|\]\])*\]|"(?:[^"]|"")*")
 |(?P<var>@@?[\w#$]+)|(?P<num>0x[0-9A-Fa-f]*|\d+\.?\d*(?:[eE][+-]?\d+)?|\.\d+)|(?P<word>[^\W\d][\w$#]*|\#\#?\w+)
 |(?P<op><>|!=|>=|<=|!<|!>|[-+*/%&|^]=|.)""", re.S | re.X)

STARTERS = {'SELECT', 'INSERT', 'UPDATE', 'DELETE', 'CREATE', 'ALTER', 'DROP', 'TRUNCATE', 'IF', 'ELSE', 'BEGIN',
            'END', 'DECLARE', 'SET', 'EXEC', 'EXECUTE', 'PRINT', 'RETURN', 'USE', 'WHILE', 'COMMIT', 'ROLLBACK',
            'SAVE', 'RAISERROR', 'THROW', 'GRANT', 'DENY', 'REVOKE', 'BREAK', 'CONTINUE', 'WITH', 'MERGE', 'GO',
            'OPEN', 'FETCH', 'CLOSE', 'DEALLOCATE'}
OBJECT_KINDS = {'TABLE', 'VIEW', 'PROCEDURE', 'PROC', 'INDEX', 'FUNCTION', 'TRIGGER', 'DATABASE', 'STATISTICS',
                'SCHEMA', 'TYPE', 'UNIQUE', 'CLUSTERED', 'NONCLUSTERED'}


class Tok:
    __slots__ = ('kind', 'text', 'up')

    def __init__(self, kind, text):
        self.kind, self.text, self.up = kind, text, text.upper() if kind == 'word' else None

    def __repr__(self):
        return self.text


def tokenize(sql):
    out = []
    for m in TOKEN.finditer(sql):
        if m.lastgroup != 'ws':
            out.append(Tok(m.lastgroup, m.group()))
    return out


def unq(name):
    """[a]]b] or "x" or x -> the bare name."""
    if name.startswith('['):
        return name[1:-1].replace(']]', ']')
    if name.startswith('"'):
        return name[1:-1].replace('""', '"')
    return name


def text_of(toks):
    """Tokens back to text for sqlglot: N'' loses the N, a..b gets its schema."""
    out, prev = [], None
    for i, t in enumerate(toks):
        s = t.text
        if t.kind == 'str' and s[0] in 'Nn':
            s = s[1:]
        elif t.kind == 'var':
            s = ('@__' + s[2:] if s.startswith('@@') else s).lower()
        elif t.text == '.' and prev is not None and prev.text == '.':
            s = 'dbo.'
            out[-1] = ''
        elif t.text == ':':  # ::fn_listextendedproperty
            s = ''
        elif t.kind == 'qid' and t.text.startswith('['):
            s = '"' + unq(s).replace('"', '""') + '"'
        out.append(s)
        prev = t
    return ' '.join(x for x in out if x != '').replace(' dbo. ', '.dbo.').replace(' . ', '.')


class Parser:
    """Splits a T-SQL batch into a tree of statements (lists of tokens) and control flow."""

    def __init__(self, toks):
        self.t, self.i = toks, 0

    def peek(self, k=0):
        j = self.i + k
        return self.t[j] if j < len(self.t) else None

    def is_word(self, w, k=0):
        p = self.peek(k)
        return p is not None and p.up == w

    def block(self, until_end=False):
        nodes = []
        while self.i < len(self.t):
            if self.peek().text == ';':
                self.i += 1
                continue
            if until_end and self.is_word('END'):
                self.i += 1
                return nodes
            nodes.append(self.statement())
        if until_end:
            raise SqlError(102, "Incorrect syntax near the end of the batch (missing END).")
        return nodes

    def until_next(self, start):
        """Tokens of one plain statement, from start to the next statement at depth 0."""
        j, depth, case = start + 1, 0, 0
        first = self.t[start].up
        seen_set = seen_values = False
        while j < len(self.t):
            t = self.t[j]
            if t.text == '(':
                depth += 1
            elif t.text == ')':
                depth -= 1
            elif t.text == ';' and depth == 0:
                break
            elif t.up == 'CASE':
                case += 1
            elif t.up == 'END' and case:
                case -= 1
            elif t.up in STARTERS and depth == 0 and not case:
                prev = self.t[j - 1].up
                nxt = self.t[j + 1].up if j + 1 < len(self.t) else None
                if t.up == 'SELECT' and (prev in ('UNION', 'ALL', 'EXCEPT', 'INTERSECT')
                                         or (first == 'INSERT' and not seen_values) or first == 'WITH'):
                    if first in ('WITH', 'INSERT'):
                        first = 'SELECT'
                    j += 1
                    continue
                if (prev in ('ON', 'FOR', 'OF') and t.up in ('INSERT', 'UPDATE', 'DELETE', 'SELECT')) or \
                        (t.up == 'FETCH' and prev in ('ROW', 'ROWS')):
                    pass
                elif first == 'WITH' and t.up in ('INSERT', 'UPDATE', 'DELETE', 'MERGE'):
                    first = t.up
                elif t.up == 'SET' and first == 'UPDATE' and not seen_set:
                    seen_set = True
                elif first == 'ALTER' and (t.up in ('ADD', 'SET') or (t.up == 'ALTER' and nxt == 'COLUMN')
                                           or (t.up == 'DROP' and nxt not in OBJECT_KINDS)):
                    pass
                elif t.up == 'WITH' and (nxt == '(' or first in ('CREATE', 'ALTER') or prev in (')',)):
                    pass
                elif t.up == 'BEGIN' and first == 'ALTER':
                    pass
                else:
                    break
            elif t.up == 'VALUES':
                seen_values = True
            j += 1
        return j

    def statement(self):
        t = self.peek()
        w = t.up
        if w == 'BEGIN':
            nxt = self.peek(1)
            if nxt is not None and nxt.up in ('TRAN', 'TRANSACTION', 'DISTRIBUTED'):
                return self.simple('tran')
            if nxt is not None and nxt.up == 'TRY':
                self.i += 2
                body = self.block(True)
                self.i += 1  # TRY
                if not (self.is_word('BEGIN') and self.is_word('CATCH', 1)):
                    raise SqlError(102, "Incorrect syntax: BEGIN TRY without BEGIN CATCH.")
                self.i += 2
                catch = self.block(True)
                self.i += 1  # CATCH
                return ('try', body, catch)
            self.i += 1
            return ('block', self.block(True))
        if w in ('IF', 'WHILE'):
            j = self.cond_end(self.i + 1)
            cond = self.t[self.i + 1:j]
            self.i = j
            body = self.statement()
            other = None
            while self.peek() is not None and self.peek().text == ';':
                self.i += 1
            if w == 'IF' and self.is_word('ELSE'):
                self.i += 1
                other = self.statement()
            return (w.lower(), cond, body, other)
        if w == 'CREATE' or (w == 'ALTER' and self.peek(1) and self.peek(1).up in ('PROCEDURE', 'PROC', 'VIEW', 'FUNCTION', 'TRIGGER')):
            kinds = [x.up for x in self.t[self.i + 1:self.i + 4]]
            if any(k in ('PROCEDURE', 'PROC', 'VIEW', 'FUNCTION', 'TRIGGER') for k in kinds[:2]):
                toks = self.t[self.i:]
                self.i = len(self.t)
                return ('routine', toks)
        if w in ('COMMIT', 'ROLLBACK', 'SAVE'):
            return self.simple('tran')
        return self.simple('sql')

    def cond_end(self, j):
        depth, case = 0, 0
        while j < len(self.t):
            t = self.t[j]
            if t.text == '(':
                depth += 1
            elif t.text == ')':
                depth -= 1
            elif t.up == 'CASE':
                case += 1
            elif t.up == 'END' and case:
                case -= 1
            elif depth == 0 and not case and t.up in STARTERS - {'WITH'}:
                return j
            j += 1
        return j

    def simple(self, kind):
        j = self.until_next(self.i)
        toks = self.t[self.i:j]
        self.i = j
        return (kind, toks)


# ---------------------------------------------------------------- errors and results

class SqlError(Exception):
    def __init__(self, number, msg, cls=16):
        super().__init__(msg)
        self.number, self.msg, self.cls = number, msg, cls


class Return(Exception):
    def __init__(self, value):
        self.value = value


class Break(Exception):
    pass


class Continue(Exception):
    pass


def engine_error(e):
    msg = str(e)
    m = re.match(r'no such table: (?:\w+\.)?(.+)', msg)
    if m:
        return SqlError(208, "Invalid object name '%s'." % m.group(1))
    m = re.match(r'no such column: (.+)', msg)
    if m:
        return SqlError(207, "Invalid column name '%s'." % m.group(1).split('.')[-1])
    m = re.match(r'table (\S+) already exists', msg)
    if m:
        return SqlError(2714, "There is already an object named '%s' in the database." % unq(m.group(1).split('.')[-1]))
    if msg.startswith('UNIQUE constraint failed'):
        return SqlError(2627, 'Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. (%s)' % msg)
    if msg.startswith('NOT NULL constraint failed'):
        return SqlError(515, "Cannot insert the value NULL into column '%s'; column does not allow nulls. INSERT fails." % msg.split('.')[-1])
    if isinstance(e, ValueError):
        return SqlError(245, msg)
    return SqlError(50000, msg)


# ---------------------------------------------------------------- column types (T-SQL names kept in SQLite)

def base_type(decl):
    m = re.match(r'\s*"?(\w+)"?\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?', decl or '')
    if not m:
        return '', None, None
    return m.group(1).upper(), m.group(2), m.group(3)


def col_type(decl, values):
    """(tds type code, metadata bytes, value encoder) for a result column."""
    b, a1, a2 = base_type(decl)
    vals = [v for v in values if v is not None]
    if b in ('NUM', 'TEXT') and vals and all(isinstance(v, (int, float, str)) for v in vals):
        b = ''  # a column that SELECT INTO made: SQLite kept only its affinity, the values tell the type
    if b in ('INT', 'INTEGER', 'SMALLINT', 'TINYINT', 'BIGINT'):
        size = {'SMALLINT': 2, 'TINYINT': 1, 'BIGINT': 8}.get(b, 4)
        if b == 'INTEGER' and any(isinstance(v, int) and not -2 ** 31 <= v < 2 ** 31 for v in vals):
            size = 8
        if all(isinstance(v, int) for v in vals):
            return INTN(size)
    if b == 'BIT' and all(isinstance(v, (int, float)) for v in vals):
        return BITN
    if b in ('DECIMAL', 'NUMERIC') and all(isinstance(v, (int, float)) for v in vals):
        return DECN(int(a1 or 18), int(a2 or 0))
    if b in ('MONEY', 'SMALLMONEY') and all(isinstance(v, (int, float)) for v in vals):
        return MONEYN
    if b in ('FLOAT', 'REAL', 'DOUBLE') and all(isinstance(v, (int, float)) for v in vals):
        return FLTN
    if b in ('DATETIME', 'SMALLDATETIME', 'DATETIME2', 'DATE'):
        try:
            [to_dt(v) for v in vals]
            return DATEN if b == 'DATE' else DATETIMN
        except (ValueError, TypeError):
            pass
    if b == 'UNIQUEIDENTIFIER':
        try:
            [uuid.UUID(str(v)) for v in vals]
            return GUIDN
        except ValueError:
            pass
    if b in ('VARBINARY', 'BINARY', 'IMAGE', 'BLOB', 'TIMESTAMP', 'ROWVERSION') or (vals and all(isinstance(v, bytes) for v in vals)):
        return BIN(any(len(v) > 8000 for v in vals if isinstance(v, bytes)))
    if not b and vals and all(isinstance(v, int) for v in vals):
        return INTN(4 if all(-2 ** 31 <= v < 2 ** 31 for v in vals) else 8)
    if not b and vals and all(isinstance(v, (int, float)) for v in vals):
        return FLTN
    if not b and not vals:
        return INTN(4)
    if not b and all(isinstance(v, str) and re.match(r'\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$', v) for v in vals):
        return DATETIMN
    return NVAR(any(len(str(v)) > 4000 for v in vals))


COLL = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])


def INTN(size):
    def enc(v):
        return b'\x00' if v is None else bytes([size]) + int(v).to_bytes(size, 'little', signed=True)
    return (b'\x26' + bytes([size]), enc, {1: 'TINYINT', 2: 'SMALLINT', 4: 'INT', 8: 'BIGINT'}[size])


BITN = (b'\x68\x01', lambda v: b'\x00' if v is None else b'\x01' + (b'\x01' if v else b'\x00'), 'BIT')
FLTN = (b'\x6D\x08', lambda v: b'\x00' if v is None else b'\x08' + struct.pack('<d', float(v)), 'FLOAT')


def DECN(p, s):
    def enc(v):
        if v is None:
            return b'\x00'
        n = int(decimal.Decimal(repr(v)).scaleb(s).to_integral_value(decimal.ROUND_HALF_UP))
        return b'\x11' + (b'\x01' if n >= 0 else b'\x00') + abs(n).to_bytes(16, 'little')
    return (b'\x6A\x11' + bytes([p, s]), enc, 'DECIMAL(%d,%d)' % (p, s))


def _money(v):
    if v is None:
        return b'\x00'
    n = int(round(float(v) * 10000))
    return b'\x08' + struct.pack('<iI', n >> 32, n & 0xFFFFFFFF)


MONEYN = (b'\x6E\x08', _money, 'MONEY')


def _datetime(v):
    if v is None:
        return b'\x00'
    d = to_dt(v)
    days = (d.date() - datetime.date(1900, 1, 1)).days
    ticks = round((d.hour * 3600 + d.minute * 60 + d.second + d.microsecond / 1e6) * 300)
    return b'\x08' + struct.pack('<iI', days, ticks)


DATETIMN = (b'\x6F\x08', _datetime, 'DATETIME')
DATEN = (b'\x28', lambda v: b'\x00' if v is None else b'\x03' + (to_dt(v).date() - datetime.date(1, 1, 1)).days.to_bytes(3, 'little'), 'DATE')
GUIDN = (b'\x24\x10', lambda v: b'\x00' if v is None else b'\x10' + uuid.UUID(str(v)).bytes_le, 'UNIQUEIDENTIFIER')


def plp(b):
    if b is None:
        return b'\xff' * 8
    return struct.pack('<Q', len(b)) + (struct.pack('<I', len(b)) + b if b else b'') + b'\x00\x00\x00\x00'


def NVAR(big):
    if big:
        return (b'\xE7\xff\xff' + COLL, lambda v: plp(None if v is None else str(v).encode('utf-16-le')), 'NVARCHAR(MAX)')

    def enc(v):
        if v is None:
            return b'\xff\xff'
        b = (v if isinstance(v, str) else cast_text(v)).encode('utf-16-le')
        return struct.pack('<H', len(b)) + b
    return (b'\xE7' + struct.pack('<H', 8000) + COLL, enc, 'NVARCHAR(4000)')


def cast_text(v):
    if isinstance(v, float) and v == int(v) and abs(v) < 1e15:
        return str(int(v))
    if isinstance(v, bytes):
        return '0x' + v.hex().upper()
    return str(v)


def BIN(big):
    if big:
        return (b'\xA5\xff\xff', lambda v: plp(None if v is None else bytes(v) if isinstance(v, bytes) else str(v).encode()), 'VARBINARY(MAX)')
    return (b'\xA5' + struct.pack('<H', 8000),
            lambda v: b'\xff\xff' if v is None else struct.pack('<H', len(v)) + v if isinstance(v, bytes)
            else struct.pack('<H', len(str(v).encode())) + str(v).encode(), 'VARBINARY(8000)')


def tds_type(decl):
    """The result-column type for a declared T-SQL type (variables and output parameters)."""
    return col_type(decl, [])


# ---------------------------------------------------------------- TDS tokens

def bvar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def usvar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def tok_done(tok, status, cmd=0, count=0):
    return struct.pack('<BHHQ', tok, status, cmd, count)


def tok_env(typ, new, old=b''):
    body = bytes([typ]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def tok_msg(number, msg, cls, info=False):
    body = struct.pack('<iBB', number, 1, cls) + usvar(msg[:4000]) + bvar('ALRIZO') + bvar('') + struct.pack('<i', 1)
    return (b'\xAB' if info else b'\xAA') + struct.pack('<H', len(body)) + body


def tok_colmeta(names, types):
    out = b'\x81' + struct.pack('<H', len(names))
    for n, t in zip(names, types):
        out += struct.pack('<IH', 0, 0x0009) + t[0] + bvar(n)
    return out


DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
CMD = {'SELECT': 0xC1, 'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5, 'INTO': 0xC3}


# ---------------------------------------------------------------- the server's state

class Server:
    def __init__(self, data):
        self.data = data
        self.lock = threading.Lock()
        self.sessions = {}
        self.next_spid = 51
        self.dbnames = {}
        for f in os.listdir(data):
            if f.endswith('.sqlite'):
                self.dbnames[f[:-7].lower()] = f[:-7]

    def path(self, name, create=True):
        key = name.lower()
        with self.lock:
            if key not in self.dbnames:
                if not create:
                    return None
                self.dbnames[key] = name
            return os.path.join(self.data, self.dbnames[key] + '.sqlite')

    def name(self, key):
        return self.dbnames.get(key.lower(), key)


# ---------------------------------------------------------------- a session: one client connection

class Session:
    def __init__(self, server, database):
        self.server = server
        with server.lock:
            self.spid = server.next_spid
            server.next_spid += 1
            self.login_time = fmt_dt(datetime.datetime.now())
            server.sessions[self.spid] = self
        self.db = None
        self.con = None
        self.trancount = 0
        self.nocount = self.fmtonly = False
        self.identity = None
        self.rowcount = 0
        self.error = 0
        self.out = []
        self.probe_cache = {}
        self.probe_sql = {}
        self.fetch_status = -1
        self.use(database or 'master')
        self.login_db = self.db

    def close(self):
        with self.server.lock:
            self.server.sessions.pop(self.spid, None)
        if self.con:
            try:
                self.con.rollback()
            except sqlite3.Error:
                pass
            self.con.close()

    # -- databases
    def use(self, name):
        if self.trancount:
            raise SqlError(574, 'USE statement is not allowed within a transaction.')
        path = self.server.path(name)
        if self.con:
            self.con.close()
        self.con = sqlite3.connect(path, timeout=30, isolation_level=None, check_same_thread=False)
        self.con.execute('PRAGMA journal_mode=WAL')
        self.catalog_tables('main')
        udfs(self.con)
        self.con.create_function('OBJECTPROPERTY', 2, self.objectproperty)
        self.con.create_function('TOBJECT_NAME', 1, self.object_name)
        self.con.create_function('TCOL_NAME', 2, self.col_name)
        self.db = self.server.name(name)
        self.attached = {}
        self.cursors = getattr(self, 'cursors', {})
        self.probe_cache = {}

    def catalog_tables(self, schema):
        """Procedures, and views that reach other databases (SQLite's views cannot), kept as T-SQL; the T-SQL types
        of the views' columns, which SQLite does not declare for computed ones."""
        self.con.execute('CREATE TABLE IF NOT EXISTS "%s".__procs (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT)' % schema)
        self.con.execute('CREATE TABLE IF NOT EXISTS "%s".__views (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT, db TEXT)' % schema)
        self.con.execute('CREATE TABLE IF NOT EXISTS "%s".__viewcols (view TEXT COLLATE NOCASE, pos INTEGER, name TEXT, type TEXT)' % schema)
        self.con.execute('CREATE TABLE IF NOT EXISTS "%s".__props (name TEXT COLLATE NOCASE, value, level0type TEXT COLLATE NOCASE, '
                         'level0name TEXT COLLATE NOCASE, level1type TEXT COLLATE NOCASE, level1name TEXT COLLATE NOCASE, '
                         'level2type TEXT COLLATE NOCASE, level2name TEXT COLLATE NOCASE)' % schema)

    def schema(self, dbname):
        """The SQLite schema name under which database dbname is reached from this session."""
        if not dbname or dbname.lower() == self.db.lower():
            return 'main'
        key = dbname.lower()
        if key not in self.attached:
            if self.trancount:
                raise SqlError(50000, "Database '%s' cannot be reached inside a transaction opened on '%s'." % (dbname, self.db))
            alias = 'db_' + re.sub(r'\W', '_', key)
            self.con.execute('ATTACH DATABASE ? AS "%s"' % alias, (self.server.path(dbname),))
            self.catalog_tables(alias)
            self.attached[key] = alias
        return self.attached[key]

    # -- running statements
    def emit(self, b):
        self.out.append(b)

    def done(self, status, cmd, count, inproc):
        self.emit(tok_done(DONEINPROC if inproc else DONE, status, cmd, count))

    def run_batch(self, sql, params=None, inproc=False):
        """Runs a T-SQL batch; params: {name: (value, decl)}. Returns the variables at its end."""
        toks = tokenize(sql)
        tree = Parser(toks).block()
        scope = {'vars': dict(params or {}), 'inproc': inproc}
        try:
            for node in tree:
                self.run(node, scope)
        except Return as r:
            scope['return'] = r.value
        return scope

    def run(self, node, scope):
        kind = node[0]
        if kind == 'block':
            for n in node[1]:
                self.run(n, scope)
        elif kind in ('if', 'while'):
            while True:
                ok = self.evaluate('CASE WHEN ' + text_of(node[1]) + ' THEN 1 ELSE 0 END', scope)[0]
                if kind == 'if':
                    if ok:
                        self.run(node[2], scope)
                    elif node[3] is not None:
                        self.run(node[3], scope)
                    return
                if not ok:
                    return
                try:
                    self.run(node[2], scope)
                except Break:
                    return
                except Continue:
                    pass
        elif kind == 'try':
            try:
                for n in node[1]:
                    self.run(n, scope)
            except SqlError as e:
                scope['caught'] = e
                for n in node[2]:
                    self.run(n, scope)
        elif kind == 'tran':
            self.transaction(node[1])
        elif kind == 'routine':
            self.create_routine(node[1])
        else:
            self.statement(node[1], scope)

    def evaluate(self, expr_sql, scope):
        sql, hints, kind = self.translate('SELECT ' + expr_sql, scope)
        row = self.execute(sql, scope).fetchone()
        return (row[0] if row else None), (hints[0][1] if hints else None)

    def execute(self, sql, scope):
        params = {k: v[0] for k, v in scope['vars'].items()}
        params.update({'__rowcount': self.rowcount, '__error': self.error, '__spid': self.spid,
                       '__trancount': self.trancount, '__identity': self.identity, '__version': VERSION,
                       '__servername': 'ALRIZO', '__fetch_status': self.fetch_status, '__procid': 0, '__langid': 0,
                       '__dbts': None, '__options': 0, '__nestlevel': 0})
        try:
            return self.con.execute(sql, {k.lstrip('@'): v for k, v in params.items()})
        except sqlite3.Error as e:
            raise engine_error(e)
        except ValueError as e:
            raise engine_error(e)

    # -- single statements
    def statement(self, toks, scope):
        w = toks[0].up
        if w == 'GO':
            raise SqlError(102, "Incorrect syntax near 'GO'.")
        if w == 'DECLARE' and len(toks) > 2 and toks[1].kind != 'var' and any(t.up == 'CURSOR' for t in toks[2:4]):
            j = next(k for k, t in enumerate(toks) if t.up == 'SELECT')
            end = next((k for k in range(len(toks) - 1, j, -1) if toks[k].up == 'FOR' and toks[k + 1].up in ('READ', 'UPDATE')), len(toks))
            self.cursors[toks[1].text.lower()] = {'select': toks[j:end], 'rows': None}
            return
        if w in ('OPEN', 'FETCH', 'CLOSE', 'DEALLOCATE'):
            return self.cursor(w, toks, scope)
        if w == 'DECLARE':
            return self.declare(toks[1:], scope)
        if w == 'SET':
            return self.set(toks[1:], scope)
        if w in ('EXEC', 'EXECUTE'):
            return self.exec_stmt(toks[1:], scope)
        if w == 'RETURN':
            raise Return(self.evaluate(text_of(toks[1:]), scope)[0] if len(toks) > 1 else 0)
        if w == 'PRINT':
            v = self.evaluate(text_of(toks[1:]), scope)[0]
            self.emit(tok_msg(0, '' if v is None else str(v), 0, info=True))
            return
        if w == 'USE':
            self.use(unq(toks[1].text))
            self.emit(tok_env(1, bvar(self.db), bvar('')))
            return
        if w == 'BREAK':
            raise Break()
        if w == 'CONTINUE':
            raise Continue()
        if w in ('RAISERROR', 'THROW'):
            args = toks[2:-1] if w == 'RAISERROR' else toks[1:]
            parts = split_commas(args)
            msg = self.evaluate(text_of(parts[1 if w == 'THROW' else 0]), scope)[0] if parts else 'Error'
            raise SqlError(50000, str(msg))
        if w in ('GRANT', 'DENY', 'REVOKE'):
            return
        if w == 'TRUNCATE':
            toks = [Tok('word', 'DELETE'), Tok('word', 'FROM')] + toks[2:]
        if w in ('CREATE', 'ALTER', 'DROP') and len(toks) > 1 and toks[1].up in ('DATABASE',):
            return self.database_ddl(w, unq(toks[2].text))
        if w == 'CREATE' and any(t.up == 'TABLE' for t in toks[1:3]):
            return self.create_table(toks, scope)
        if w == 'CREATE' and any(t.up == 'INDEX' for t in toks[1:4]):
            return self.create_index(toks)
        if w == 'ALTER' and toks[1].up == 'TABLE':
            return self.alter_table(toks, scope)
        if w == 'DROP' and toks[1].up == 'INDEX':
            return self.drop_index(toks)
        if w == 'DROP' and toks[1].up == 'VIEW':
            name, dbn = self.obj_name([t for t in toks[2:] if t.up not in ('IF', 'EXISTS')])
            if not self.find_object(('[%s].[dbo].[%s]' % (dbn, name)) if dbn else name, 'V'):
                raise SqlError(3701, "Cannot drop the view '%s', because it does not exist or you do not have permission." % name)
            return self.drop_view(self.schema(dbn), name)
        if w == 'DROP' and toks[1].up in ('PROCEDURE', 'PROC'):
            name, dbn = self.obj_name(toks[2:])
            self.con.execute('DELETE FROM "%s".__procs WHERE name = ?' % self.schema(dbn), (name,))
            return
        if self.fmtonly and w not in ('SELECT', 'WITH'):
            return
        if w == 'SELECT' and len(toks) > 2 and toks[1].kind == 'var' and toks[2].text == '=':
            return self.select_into_vars(toks, scope)
        depth = [0]
        for t in toks:
            depth.append(depth[-1] + (t.text == '(') - (t.text == ')'))
        # a FROM of the statement itself, not of a subquery in its SET or WHERE
        if w in ('UPDATE', 'DELETE') and any(t.up == 'FROM' and d == 0 for t, d in zip(toks[2:], depth[2:])) and (w == 'UPDATE' or toks[1].up != 'FROM'):
            sql, hints, kind = self.join_dml(toks, scope), [], w
        else:
            sql, hints, kind = self.translate(text_of(toks), scope)
        cur = self.execute(sql, scope)
        if cur.description:
            rows = [] if self.fmtonly else cur.fetchall()
            self.send_rows(cur, rows, hints, sql, scope)
            self.rowcount = len(rows)
        else:
            self.rowcount = max(cur.rowcount, 0)
            if kind == 'INTO':
                self.rowcount = self.con.execute('SELECT COUNT(*) FROM ' + sql.split(' AS ', 1)[0][len('CREATE TABLE '):]).fetchone()[0]
            if kind == 'INSERT':
                self.identity = self.con.execute('SELECT last_insert_rowid()').fetchone()[0]
            if kind in CMD:
                self.done(0x01 | (0 if self.nocount else 0x10), CMD[kind], self.rowcount, scope['inproc'])
        self.error = 0

    def select_into_vars(self, toks, scope):
        """SELECT @a = x, @b = y FROM ...: the variables take the last row's values."""
        f = next((i for i, t in enumerate(toks) if t.up in ('FROM', 'WHERE', 'ORDER', 'GROUP') and
                  sum(x.text == '(' for x in toks[:i]) == sum(x.text == ')' for x in toks[:i])), len(toks))
        parts = split_commas(toks[1:f])
        names = [p[0].text.lower() for p in parts]
        sql = 'SELECT ' + ', '.join(text_of(p[2:]) for p in parts) + ' ' + text_of(toks[f:])
        rows = self.execute(self.translate(sql, scope)[0], scope).fetchall()
        for n in names:
            if n not in scope['vars']:
                raise SqlError(137, 'Must declare the scalar variable "%s".' % n)
        if rows:
            for n, v in zip(names, rows[-1]):
                scope['vars'][n] = (self.coerce(v, scope['vars'][n][1]), scope['vars'][n][1])
        self.rowcount = len(rows)

    def send_rows(self, cur, rows, hints, sql, scope):
        names = [d[0] for d in cur.description]
        decls = self.probe(sql, len(names))
        types = []
        for i, n in enumerate(names):
            decl = decls[i] or (hints[i][1] if i < len(hints) else None)
            col = [r[i] for r in rows]
            t = col_type(decl, col)
            try:
                [t[1](v) for v in col]
            except (ValueError, TypeError, OverflowError, struct.error):
                t = NVAR(any(len(str(v)) > 4000 for v in col))
            types.append(t)
        self.emit(tok_colmeta(names, types))
        for r in rows:
            self.emit(b'\xD1' + b''.join(t[1](v) for t, v in zip(types, r)))
        self.done(0x01 | (0 if self.nocount else 0x10), 0xC1, len(rows), scope['inproc'])

    def probe(self, sql, n):
        """Declared types of a query's columns (SQLite keeps the T-SQL type names of the tables)."""
        if sql in self.probe_cache:
            return self.probe_cache[sql]
        decls = [None] * n
        try:
            self.con.execute('DROP VIEW IF EXISTS temp.__probe')
            self.con.execute('CREATE TEMP VIEW __probe AS ' + self.probe_sql.pop(sql))
            decls = [r[2] or None for r in self.con.execute('PRAGMA temp.table_info(__probe)')][:n]
            decls += [None] * (n - len(decls))
            self.con.execute('DROP VIEW temp.__probe')
        except Exception:
            pass
        self.probe_cache[sql] = decls
        return decls

    def cursor(self, w, toks, scope):
        names = [t for t in toks[1:] if t.up not in ('NEXT', 'FROM', 'GLOBAL')]
        cur = self.cursors.get(names[0].text.lower())
        if cur is None:
            raise SqlError(16916, "A cursor with the name '%s' does not exist." % names[0].text)
        if w == 'OPEN':
            cur['rows'] = self.execute(self.translate(text_of(cur['select']), scope)[0], scope).fetchall()
            cur['pos'] = 0
        elif w == 'FETCH':
            into = [t.text.lower() for t in toks if t.kind == 'var']
            if cur['pos'] < len(cur['rows']):
                for n, v in zip(into, cur['rows'][cur['pos']]):
                    scope['vars'][n] = (self.coerce(v, scope['vars'][n][1]), scope['vars'][n][1])
                cur['pos'] += 1
                self.fetch_status = 0
            else:
                self.fetch_status = -1
        elif w == 'DEALLOCATE':
            del self.cursors[names[0].text.lower()]

    def declare(self, toks, scope):
        for part in split_commas(toks):
            name = part[0].text.lower()
            rest = part[1:]
            if rest and rest[0].up == 'AS':
                rest = rest[1:]
            eq = next((i for i, t in enumerate(rest) if t.text == '='), None)
            decl = ' '.join(t.text for t in (rest[:eq] if eq is not None else rest))
            if decl.upper().startswith('TABLE'):
                raise SqlError(50000, 'Table variables are not supported by this server.')
            val = self.evaluate(text_of(rest[eq + 1:]), scope)[0] if eq is not None else None
            scope['vars'][name] = (self.coerce(val, decl), decl)

    def coerce(self, v, decl):
        if v is None:
            return None
        b = base_type(decl)[0]
        try:
            return f_cast(v, b) if b in ('BIT', 'INT', 'BIGINT', 'SMALLINT', 'TINYINT', 'DATETIME', 'DATE',
                                       'DATETIME2', 'SMALLDATETIME', 'UNIQUEIDENTIFIER', 'FLOAT') else v
        except ValueError as e:
            raise SqlError(245, str(e))

    def set(self, toks, scope):
        if toks[0].kind == 'var':
            name = toks[0].text.lower()
            op = toks[1].text
            val = self.evaluate(text_of(toks[2:]), scope)[0]
            decl = scope['vars'].get(name, (None, 'SQL_VARIANT'))[1]
            if name not in scope['vars']:
                raise SqlError(137, 'Must declare the scalar variable "%s".' % name)
            if op != '=':
                val = f_add(scope['vars'][name][0], val) if op == '+=' else val
            scope['vars'][name] = (self.coerce(val, decl), decl)
            return
        opt = toks[0].up
        on = toks[-1].up == 'ON'
        if opt == 'NOCOUNT':
            self.nocount = on
        elif opt == 'FMTONLY':
            self.fmtonly = on

    # -- procedures
    def exec_stmt(self, toks, scope):
        target = None
        if len(toks) > 1 and toks[0].kind == 'var' and toks[1].text == '=':
            target, toks = toks[0].text.lower(), toks[2:]
        if toks[0].text == '(':
            sql = self.evaluate(text_of(toks[1:-1]), scope)[0]
            self.run_batch(sql, inproc=scope['inproc'])
            return
        name_end = 1
        while name_end < len(toks) and (toks[name_end].text == '.' or toks[name_end - 1].text == '.'):
            name_end += 1
        name = unq(toks[name_end - 1].text)
        dbn = unq(toks[0].text) if name_end >= 5 else None
        args = []
        for part in split_commas(toks[name_end:]):
            pname = None
            if len(part) > 1 and part[0].kind == 'var' and part[1].text == '=':
                pname, part = part[0].text.lower(), part[2:]
            out = part and part[-1].up in ('OUTPUT', 'OUT')
            if out:
                part = part[:-1]
            src = part[0].text.lower() if len(part) == 1 and part[0].kind == 'var' else None
            if len(part) == 1 and part[0].up == 'DEFAULT':
                continue
            val = self.evaluate(text_of(part), scope)
            args.append((pname, val[0], val[1], src if out else None))
        rc, outs = self.call(name, dbn, args, True)
        for (pname, v, d, src), ov in zip(args, outs):
            if src and ov is not None and src in scope['vars']:
                scope['vars'][src] = (ov[0], scope['vars'][src][1])
        if target:
            scope['vars'][target] = (rc, scope['vars'].get(target, (None, 'INT'))[1])

    def call(self, name, dbn, args, inproc):
        """Runs procedure name with args [(param name or None, value, decl, out)]; returns
        (return status, [(value, decl) or None per arg])."""
        lname = name.lower()
        if lname == 'sp_executesql':
            stmt = args[0][1]
            decls = parse_param_decls(args[1][1] if len(args) > 1 and args[1][1] else '')
            params = {}
            for i, (pname, val, decl) in enumerate(decls):
                given = [a for a in args[2:] if a[0] == pname]
                a = given[0] if given else (args[2 + i] if 2 + i < len(args) and args[2 + i][0] is None else None)
                params[pname] = (self.coerce(a[1], decl) if a else val, decl)
            scope = self.run_batch(stmt, params, inproc)
            outs = [None, None] + [(scope['vars'].get(a[0], (a[1],))[0], dict(decls_map(decls)).get(a[0], a[2]))
                                   if a[0] else None for a in args[2:]]
            return scope.get('return', 0) or 0, outs
        if lname == 'sp_rename':
            return self.sp_rename(*[a[1] for a in args]), [None] * len(args)
        if lname in ('sp_addextendedproperty', 'sp_updateextendedproperty', 'sp_dropextendedproperty'):
            keys = ['@name', '@value', '@level0type', '@level0name', '@level1type', '@level1name', '@level2type', '@level2name']
            if lname == 'sp_dropextendedproperty':
                keys.remove('@value')
            p = dict(zip(keys, [None] * 8))
            p.update({(a[0] or keys[i]): a[1] for i, a in enumerate(args)})
            levels = ' AND '.join('%s IS ?' % k[1:] for k in keys[2:])
            lv = [p[k] for k in keys[2:]]
            self.con.execute('DELETE FROM __props WHERE name = ? AND ' + levels, [p['@name']] + lv)
            if lname != 'sp_dropextendedproperty':
                self.con.execute('INSERT INTO __props VALUES (?, ?, ?, ?, ?, ?, ?, ?)', [p['@name'], p['@value']] + lv)
            return 0, [None] * len(args)
        if lname == 'sp_reset_connection':
            return 0, [None] * len(args)
        schema = self.schema(dbn)
        row = self.con.execute('SELECT definition FROM "%s".__procs WHERE name = ?' % schema, (name,)).fetchone()
        if not row:
            raise SqlError(2812, "Could not find stored procedure '%s'." % name)
        header, body = split_procedure(row[0])
        params = {}
        for i, (pname, default, decl) in enumerate(header):
            given = [a for a in args if a[0] == pname]
            a = given[0] if given else (args[i] if i < len(args) and args[i][0] is None else None)
            params[pname] = (self.coerce(a[1], decl) if a else default, decl)
        if dbn and schema != 'main':
            saved = self.db
            self.use(dbn)
            try:
                scope = self.run_batch(body, params, inproc)
            finally:
                self.use(saved)
        else:
            scope = self.run_batch(body, params, inproc)
        names = [h[0] for h in header]
        outs = []
        for i, a in enumerate(args):
            pname = a[0] or (names[i] if i < len(names) else None)
            outs.append(scope['vars'].get(pname) if pname else None)
        return scope.get('return', 0) or 0, outs

    def objectproperty(self, oid, prop):
        if oid is None:
            return None
        if oid >= 1000000:
            return int(prop.lower() == 'isprocedure')
        row = self.con.execute('SELECT type FROM sqlite_master WHERE rowid = ?', (oid,)).fetchone()
        return None if not row else int({'isusertable': 'table', 'isview': 'view', 'istrigger': 'trigger',
                                          'isindex': 'index'}.get(prop.lower()) == row[0])

    def object_name(self, oid):
        """OBJECT_NAME: the name behind an id as sys.objects and sys.foreign_keys give it."""
        if oid is None:
            return None
        if oid >= FK_BASE:
            row = self.con.execute('SELECT name FROM (%s) WHERE object_id = ?' % _foreign_keys(self, 'main', self.db), (oid,)).fetchone()
        elif oid >= 2000000:
            row = self.con.execute('SELECT name FROM __views WHERE rowid = ?', (oid - 2000000,)).fetchone()
        elif oid >= 1000000:
            row = self.con.execute('SELECT name FROM __procs WHERE rowid = ?', (oid - 1000000,)).fetchone()
        else:
            row = self.con.execute("SELECT name FROM sqlite_master WHERE rowid = ? AND name NOT LIKE '\\_\\_%' ESCAPE '\\'", (oid,)).fetchone()
        return row[0] if row else None

    def col_name(self, oid, column_id):
        """COL_NAME: the name of a table's or view's column by its column_id (as sys.columns numbers them)."""
        row = self.con.execute("SELECT p.name FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.rowid = ? "
                               "AND m.type IN ('table', 'view') AND p.cid = ? - 1", (oid, column_id)).fetchone()
        return row[0] if row else None

    def sp_rename(self, old, new, kind='OBJECT'):
        parts = [unq(p) for p in old.split('.')]
        if (kind or '').upper() == 'COLUMN':
            table, col = parts[-2], parts[-1]
            self.con.execute('ALTER TABLE "%s" RENAME COLUMN "%s" TO "%s"' % (table, col, new))
        else:
            self.con.execute('ALTER TABLE "%s" RENAME TO "%s"' % (parts[-1], new))
        self.probe_cache = {}
        return 0

    def create_routine(self, toks):
        kinds = [t.up for t in toks[1:3]]
        is_alter = toks[0].up == 'ALTER'
        if 'VIEW' in kinds:
            i = [t.up for t in toks].index('VIEW') + 1
            j = next(k for k in range(i, len(toks)) if toks[k].up == 'AS')
            name, dbn = self.obj_name(toks[i:j])
            schema = self.schema(dbn)
            if is_alter:
                self.drop_view(schema, name)
            elif self.find_object(('[%s].[dbo].[%s]' % (dbn, name)) if dbn else name):
                raise SqlError(2714, "There is already an object named '%s' in the database." % name)
            try:
                select, cols, kind = self.translate(text_of(toks[j + 1:]), {'vars': {}}, view=schema)
                self.execute('CREATE VIEW "%s"."%s" AS %s' % (schema, name, select), {'vars': {}})
                self.con.executemany('INSERT INTO "%s".__viewcols VALUES (?, ?, ?, ?)' % schema,
                                     [(name, r[0], r[1], r[2] or (cols[r[0]][1] if r[0] < len(cols) else None))
                                      for r in self.con.execute('PRAGMA "%s".table_info("%s")' % (schema, name)).fetchall()])
            except SqlError as e:
                if e.number != 4508:
                    raise
                self.con.execute('INSERT INTO "%s".__views (name, definition, db) VALUES (?, ?, ?)' % schema,
                                 (name, text_of(toks[j + 1:]), self.server.name(dbn or self.db)))
            self.probe_cache = {}
            return
        if 'PROCEDURE' in kinds or 'PROC' in kinds:
            i = 2 if toks[1].up in ('PROCEDURE', 'PROC') else 3
            j = i + 1
            while j < len(toks) and toks[j].text == '.':
                j += 2
            name, dbn = self.obj_name(toks[i:j])
            schema = self.schema(dbn)
            definition = ' '.join(t.text for t in toks[j:])
            if not is_alter and self.con.execute('SELECT 1 FROM "%s".__procs WHERE name = ?' % schema, (name,)).fetchone():
                raise SqlError(2714, "There is already an object named '%s' in the database." % name)
            self.con.execute('INSERT OR REPLACE INTO "%s".__procs (name, definition) VALUES (?, ?)' % schema, (name, definition))
            return
        raise SqlError(50000, 'CREATE %s is not supported by this server.' % kinds[0])

    def drop_view(self, schema, name):
        self.con.execute('DELETE FROM "%s".__viewcols WHERE view = ?' % schema, (name,))
        if not self.con.execute('DELETE FROM "%s".__views WHERE name = ?' % schema, (name,)).rowcount:
            self.con.execute('DROP VIEW IF EXISTS "%s"."%s"' % (schema, name))
        self.probe_cache = {}

    def obj_name(self, toks):
        parts = [unq(t.text) for t in toks if t.text != '.']
        return parts[-1], (parts[0] if len(parts) == 3 else None)

    # -- transactions
    def transaction(self, toks):
        w = toks[0].up
        if w == 'BEGIN':
            self.begin()
        elif w == 'COMMIT':
            self.commit()
        elif w == 'SAVE':
            name = unq(toks[-1].text)
            self.con.execute('SAVEPOINT "%s"' % name)
        elif w == 'ROLLBACK':
            name = unq(toks[-1].text) if len(toks) > 1 and toks[-1].up not in ('TRAN', 'TRANSACTION', 'WORK') else None
            if name:
                try:
                    self.con.execute('ROLLBACK TO "%s"' % name)  # a savepoint; a transaction's name rolls all back
                    return
                except sqlite3.Error:
                    pass
            self.rollback()

    def begin(self):
        if self.trancount == 0:
            self.con.execute('BEGIN IMMEDIATE')
            self.emit(tok_env(8, b'\x08' + struct.pack('<Q', self.spid), b'\x00'))
        self.trancount += 1

    def commit(self):
        if self.trancount == 0:
            raise SqlError(3902, 'The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.')
        self.trancount -= 1
        if self.trancount == 0:
            self.con.execute('COMMIT')
            self.emit(tok_env(9, b'\x00', b'\x08' + struct.pack('<Q', self.spid)))

    def rollback(self):
        if self.trancount == 0:
            raise SqlError(3903, 'The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.')
        self.trancount = 0
        self.con.execute('ROLLBACK')
        self.emit(tok_env(10, b'\x00', b'\x08' + struct.pack('<Q', self.spid)))

    # -- DDL that SQLite spells differently
    def database_ddl(self, w, name):
        if w == 'CREATE':
            if self.server.path(name, create=False) and os.path.exists(self.server.path(name)):
                raise SqlError(1801, "Database '%s' already exists. Choose a different database name." % name)
            path = self.server.path(name)
            sqlite3.connect(path).close()
        elif w == 'DROP':
            path = self.server.path(name, create=False)
            if not path:
                raise SqlError(3701, "Cannot drop the database '%s', because it does not exist or you do not have permission." % name)
            with self.server.lock:
                self.server.dbnames.pop(name.lower(), None)
            for suffix in ('', '-wal', '-shm'):
                if os.path.exists(path + suffix):
                    os.remove(path + suffix)

    def table_ref(self, toks):
        name, dbn = self.obj_name(toks)
        return '"%s"."%s"' % (self.schema(dbn), name), name

    def column_def(self, toks, scope, identity_cols):
        """A T-SQL column definition as SQLite text (type name kept as T-SQL writes it)."""
        name = unq(toks[0].text)
        i, typ = 1, []
        while i < len(toks) and toks[i].up not in ('NULL', 'NOT', 'IDENTITY', 'CONSTRAINT', 'DEFAULT', 'PRIMARY',
                                                    'UNIQUE', 'ROWGUIDCOL', 'COLLATE', 'REFERENCES', 'CHECK', 'FOREIGN'):
            typ.append(unq(toks[i].text) if toks[i].kind == 'qid' else toks[i].text)
            i += 1
        typ = ''.join(typ).upper().replace('(MAX)', '(1073741823)')
        out = ['"%s"' % name, typ]
        rest = toks[i:]
        j = 0
        pk = False
        while j < len(rest):
            t = rest[j]
            if t.up == 'IDENTITY':
                identity_cols.append(name)
                out = ['"%s"' % name, 'INTEGER PRIMARY KEY AUTOINCREMENT']
                if j + 1 < len(rest) and rest[j + 1].text == '(':
                    j = close_paren(rest, j + 1)
            elif t.up == 'NOT' and j + 1 < len(rest) and rest[j + 1].up == 'NULL':
                out.append('NOT NULL')
                j += 1
            elif t.up == 'DEFAULT':
                k = close_paren(rest, j + 1) if rest[j + 1].text == '(' else j + 1
                out.append('DEFAULT (%s)' % self.translate_expr(text_of(rest[j + 1:k + 1]), scope))
                j = k
            elif t.up == 'PRIMARY':
                pk = True
                j += 1
            elif t.up == 'UNIQUE':
                out.append('UNIQUE')
            elif t.up == 'CONSTRAINT':
                j += 1
            elif t.up in ('REFERENCES', 'FOREIGN'):
                fk, k = foreign_key(rest[j:])
                out.append(fk)
                j += k - 1
            elif t.up == 'CHECK':
                break
            j += 1
        if pk and name not in identity_cols:
            out.append('PRIMARY KEY')
        b = base_type(typ)[0]
        if b in ('DATETIME', 'DATE', 'SMALLDATETIME', 'DATETIME2', 'TIME') and 'AUTOINCREMENT' not in out[1]:
            out[1] += ' TEXT'  # text affinity: '20240103' stays a date, not a number
        if b in ('NVARCHAR', 'VARCHAR', 'CHAR', 'NCHAR', 'TEXT', 'NTEXT', 'UNIQUEIDENTIFIER', 'SYSNAME'):
            out.append('COLLATE NOCASE')
        return ' '.join(out)

    def create_table(self, toks, scope):
        i = [t.up for t in toks].index('TABLE') + 1
        j = i
        while toks[j].text != '(':
            j += 1
        ref, tname = self.table_ref(toks[i:j])
        end = close_paren(toks, j)
        cols, cons, identity = [], [], []
        for part in split_commas(toks[j + 1:end]):
            if part[0].up in ('CONSTRAINT', 'PRIMARY', 'UNIQUE', 'FOREIGN', 'CHECK', 'INDEX'):
                kinds = [t.up for t in part]
                k = next((n for n, t in enumerate(part) if t.text == '('), None)
                if 'REFERENCES' in kinds and 'CHECK' not in kinds:
                    cons.append(foreign_key(part)[0])
                    continue
                if k is None or 'FOREIGN' in kinds or 'CHECK' in kinds or 'DEFAULT' in kinds:
                    continue
                names = [unq(t.text) for t in part[k + 1:close_paren(part, k)] if t.kind in ('word', 'qid') and t.up not in ('ASC', 'DESC')]
                if 'PRIMARY' in kinds and not (len(names) == 1 and names[0] in identity):
                    cons.append(('PRIMARY KEY' if not identity else 'UNIQUE') + ' (%s)' % ', '.join('"%s"' % n for n in names))
                elif 'UNIQUE' in kinds:
                    cons.append('UNIQUE (%s)' % ', '.join('"%s"' % n for n in names))
            else:
                cols.append(self.column_def(part, scope, identity))
        self.execute('CREATE TABLE %s (%s)' % (ref, ', '.join(cols + cons)), scope)
        self.probe_cache = {}

    def create_index(self, toks):
        kinds = [t.up for t in toks]
        i = kinds.index('INDEX')
        on = kinds.index('ON')
        name = unq(toks[i + 1].text)
        p = next(n for n in range(on, len(toks)) if toks[n].text == '(')
        ref, tname = self.table_ref(toks[on + 1:p])
        cols = [unq(t.text) for t in toks[p + 1:close_paren(toks, p)] if t.kind in ('word', 'qid') and t.up not in ('ASC', 'DESC')]
        schema = ref.split('.')[0]
        self.con.execute('CREATE %sINDEX %s."%s$%s" ON "%s" (%s)' % ('UNIQUE ' if 'UNIQUE' in kinds[:i] else '', schema, tname, name,
                                                                     tname, ', '.join('"%s"' % c for c in cols)))

    def drop_index(self, toks):
        kinds = [t.up for t in toks]
        if 'ON' in kinds:
            on = kinds.index('ON')
            ref, tname = self.table_ref(toks[on + 1:])
            name = unq(toks[2].text)
        else:
            parts = [unq(t.text) for t in toks[2:] if t.text != '.']
            tname, name = parts[-2], parts[-1]
            ref = '"main"."%s"' % tname
        self.con.execute('DROP INDEX IF EXISTS %s."%s$%s"' % (ref.split('.')[0], tname, name))

    def alter_table(self, toks, scope):
        k = 2
        while k < len(toks) and (toks[k].text == '.' or toks[k - 1].text == '.' or k == 2):
            k += 1
        ref, tname = self.table_ref(toks[2:k])
        schema = ref.split('.')[0]
        rest = toks[k:]
        if rest and rest[0].up in ('WITH', 'NOCHECK', 'CHECK'):
            while rest and rest[0].up in ('WITH', 'NOCHECK', 'CHECK'):
                rest = rest[1:]
            if not rest or rest[0].up != 'ADD':
                return
        w = rest[0].up
        if w == 'ADD':
            for part in split_commas(rest[1:]):
                if part[0].up == 'CONSTRAINT' or part[0].up in ('PRIMARY', 'UNIQUE', 'FOREIGN', 'CHECK'):
                    self.add_constraint(ref, tname, part, scope)
                    continue
                d = self.column_def(part, scope, [])
                if 'NOT NULL' in d and 'DEFAULT' not in d:
                    d = d.replace('NOT NULL', '')
                self.execute('ALTER TABLE %s ADD COLUMN %s' % (ref, d), scope)
        elif w == 'ALTER' and rest[1].up == 'COLUMN':
            d = self.column_def(rest[2:], scope, [])
            col = unq(rest[2].text)
            self.rebuild(schema, tname, lambda c: d if c['name'].lower() == col.lower() else None)
        elif w == 'DROP':
            for part in split_commas(rest[1:]):
                if part[0].up == 'COLUMN':
                    for c in split_commas(part[1:]) if len(part) > 2 else [part[1:]]:
                        self.execute('ALTER TABLE %s DROP COLUMN "%s"' % (ref, unq(c[-1].text)), scope)
        self.probe_cache = {}

    def add_constraint(self, ref, tname, part, scope):
        kinds = [t.up for t in part]
        if 'DEFAULT' in kinds:
            i = kinds.index('DEFAULT')
            f = kinds.index('FOR')
            col = unq(part[f + 1].text)
            dflt = self.translate_expr(text_of(part[i + 1:f]), scope)
            self.rebuild(ref.split('.')[0].strip('"'), tname,
                         lambda c: c['def'] + ' DEFAULT (%s)' % dflt if c['name'].lower() == col.lower() else None)
        elif 'REFERENCES' in kinds and 'CHECK' not in kinds:
            self.rebuild(ref.split('.')[0], tname, lambda c: None, foreign_key(part)[0])
        elif 'PRIMARY' in kinds or 'UNIQUE' in kinds:
            name = unq(part[1].text) if kinds[0] == 'CONSTRAINT' else 'UQ'
            p = kinds.index('(') if '(' in kinds else next(n for n, t in enumerate(part) if t.text == '(')
            cols = [unq(t.text) for t in part[p + 1:close_paren(part, p)] if t.kind in ('word', 'qid') and t.up not in ('ASC', 'DESC')]
            schema = ref.split('.')[0]
            self.con.execute('CREATE UNIQUE INDEX IF NOT EXISTS %s."%s$%s" ON "%s" (%s)' % (schema, tname, name, tname, ', '.join('"%s"' % c for c in cols)))

    def rebuild(self, schema, table, change, constraint=None):
        """Rebuilds a table with changed column definitions, or with one more table constraint (SQLite can alter
        neither)."""
        schema = schema.strip('"')
        row = self.con.execute('SELECT sql FROM "%s".sqlite_master WHERE type = \'table\' AND name = ? COLLATE NOCASE' % schema, (table,)).fetchone()
        if not row:
            raise SqlError(4902, "Cannot find the object \"%s\" because it does not exist or you do not have permissions." % table)
        body = row[0][row[0].index('(') + 1:row[0].rindex(')')]
        parts, cols = split_commas(tokenize(body)), []
        defs = []
        for p in parts:
            if p[0].up in ('PRIMARY', 'UNIQUE', 'CONSTRAINT', 'FOREIGN', 'CHECK'):
                defs.append(' '.join(t.text for t in p))
                continue
            c = {'name': unq(p[0].text), 'def': ' '.join(t.text for t in p)}
            new = change(c)
            if new and 'AUTOINCREMENT' in c['def'] and 'AUTOINCREMENT' not in new:
                new = c['def']
            defs.append(new or c['def'])
            cols.append(c['name'])
        if constraint:
            defs.append(constraint)
        indexes = [r[0] for r in self.con.execute('SELECT sql FROM "%s".sqlite_master WHERE type = \'index\' AND tbl_name = ? COLLATE NOCASE AND sql IS NOT NULL' % schema, (table,))]
        collist = ', '.join('"%s"' % c for c in cols)
        own = self.trancount == 0
        if own:
            self.con.execute('BEGIN IMMEDIATE')
        try:
            self.con.execute('PRAGMA legacy_alter_table = ON')
            self.con.execute('CREATE TABLE "%s"."__new" (%s)' % (schema, ', '.join(defs)))
            self.con.execute('INSERT INTO "%s"."__new" (%s) SELECT %s FROM "%s"."%s"' % (schema, collist, collist, schema, table))
            self.con.execute('DROP TABLE "%s"."%s"' % (schema, table))
            self.con.execute('ALTER TABLE "%s"."__new" RENAME TO "%s"' % (schema, table))
            for sql in indexes:
                self.con.execute(sql.replace('INDEX ', 'INDEX "%s".' % schema, 1) if schema != 'main' else sql)
            self.con.execute('PRAGMA legacy_alter_table = OFF')
            if own:
                self.con.execute('COMMIT')
        except sqlite3.Error as e:
            if own:
                self.con.execute('ROLLBACK')
            raise engine_error(e)

    def join_dml(self, toks, scope):
        """UPDATE/DELETE t ... FROM t alias JOIN ... (T-SQL) -> SQLite's UPDATE t AS alias ... FROM ... / DELETE ... IN."""
        ups = [t.up for t in toks]
        depth, marks = 0, {}
        for i, t in enumerate(toks):
            depth += t.text == '('
            depth -= t.text == ')'
            if depth == 0 and t.up in ('SET', 'FROM', 'WHERE') and t.up not in marks:
                marks[t.up] = i
        f, wh = marks['FROM'], marks.get('WHERE', len(toks))
        target = [unq(t.text) for t in toks[1:marks.get('SET', f)] if t.text != '.'][-1].lower()
        sets = split_commas(toks[marks['SET'] + 1:f]) if 'SET' in marks else []
        exprs = [text_of(a[[x.text for x in a].index('=') + 1:]) for a in sets] or ['1']
        sel = 'SELECT ' + ', '.join(exprs) + ' FROM ' + text_of(toks[f + 1:wh]) + (' WHERE ' + text_of(toks[wh + 1:]) if wh < len(toks) else '')
        e = parse_lite(self.translate(sel, scope)[0])
        items = list(e.args['from'].expressions) + [j.this for j in e.args.get('joins') or []]
        conds = [j.args['on'] for j in e.args.get('joins') or [] if j.args.get('on')]
        if e.args.get('where'):
            conds.append(e.args['where'].this)
        tgt = next((x for x in items if (x.alias or '').lower() == target), None) or next((x for x in items if x.name.lower() == target), None)
        if tgt is None:
            raise SqlError(4104, 'The multi-part identifier "%s" could not be bound.' % target)
        others = [x for x in items if x is not tgt]
        alias = tgt.alias or tgt.name
        where = ' AND '.join('(%s)' % c.sql(dialect=LT) for c in conds)
        table = exp.Table(this=tgt.this.copy(), db=tgt.args.get('db').copy() if tgt.args.get('db') else None).sql(dialect=LT)
        if toks[0].up == 'DELETE':
            inner = 'SELECT "%s".rowid FROM %s' % (alias, ', '.join(x.sql(dialect=LT) for x in items)) + (' WHERE ' + where if where else '')
            return 'DELETE FROM %s WHERE rowid IN (%s)' % (table, inner)
        assigns = ', '.join('"%s" = %s' % (unq([x for x in a if x.text != '.'][[x.text for x in a if x.text != '.'].index('=') - 1].text), v.sql(dialect=LT))
                            for a, v in zip(sets, e.expressions))
        return 'UPDATE %s AS "%s" SET %s%s%s' % (table, alias, assigns, (' FROM ' + ', '.join(x.sql(dialect=LT) for x in others)) if others else '',
                                                   (' WHERE ' + where) if where else '')

    # -- translation of one statement
    def translate_expr(self, sql, scope):
        s, hints, kind = self.translate('SELECT ' + sql, scope)
        return s[len('SELECT '):]

    def translate(self, sql, scope, view=False):
        """T-SQL statement -> (SQLite SQL, (name, T-SQL type hint) of the result columns, statement kind)."""
        sql = re.sub(r'(?i)\bWITH\s*\(\s*(NOLOCK|ROWLOCK|UPDLOCK|HOLDLOCK|READPAST|READUNCOMMITTED|TABLOCKX?|XLOCK|PAGLOCK)(\s*,\s*\w+)*\s*\)', '', sql)
        sql = re.sub(r'(?i)\bTOP\s+100\s+PERCENT\b', '', sql)
        try:
            e = parse(sql)
        except sqlglot.errors.ParseError as x:
            raise SqlError(102, 'Incorrect syntax: %s' % str(x).split('\n')[0])
        if e is None:
            raise SqlError(102, 'Incorrect syntax near the end of the batch.')
        kind = {exp.Select: 'SELECT', exp.Union: 'SELECT', exp.Insert: 'INSERT', exp.Update: 'UPDATE',
                exp.Delete: 'DELETE'}.get(type(e), 'OTHER')
        hints = self.hints(e, scope) if isinstance(e, (exp.Select, exp.Union)) else []
        if isinstance(e, exp.Insert) and isinstance(e.this, exp.Table):
            self.skip_identity(e, scope)
        e = walk(e, lambda n: self.rewrite(n, scope, view))
        into = e.args.get('into') if isinstance(e, exp.Select) else None
        if into:
            e.set('into', None)
            return 'CREATE TABLE %s AS %s' % (into.this.sql(dialect=LT), e.sql(dialect=LT)), [], 'INTO'
        out = e.sql(dialect=LT)
        if kind == 'SELECT' and out not in self.probe_cache:
            for c in list(e.find_all(exp.Column)):
                if c.name.startswith('@'):
                    c.replace(exp.Null())
            self.probe_sql[out] = e.sql(dialect=LT)
        return out, hints, kind

    def skip_identity(self, ins, scope):
        """INSERT without a column list: as SQL Server, the values go to the columns other than the identity column."""
        t = ins.this
        cat = t.args.get('catalog').name if t.args.get('catalog') else scope.get('db', '')
        schema = 'temp' if t.name.startswith('#') else self.schema(cat) if cat else 'main'
        cols = self.con.execute('PRAGMA "%s".table_info("%s")' % (schema, t.name)).fetchall()
        if any(c[5] and c[2] == 'INTEGER' for c in cols):
            ins.set('this', exp.Schema(this=t, expressions=[exp.Identifier(this=c[1], quoted=True) for c in cols if not (c[5] and c[2] == 'INTEGER')]))

    def hints(self, select, scope):
        """(name, T-SQL type) of a query's result columns, * taken from its tables, views and subqueries;
        the list stops at a * whose source's columns are not known."""
        while isinstance(select, exp.Union):
            select = select.this
        if not isinstance(select, exp.Select):
            return []
        froms = list(select.args['from'].expressions if select.args.get('from') else []) + [j.this for j in select.args.get('joins') or []]
        srcs = [(src.alias_or_name, self.hints(src.this, scope) if isinstance(src, exp.Subquery) else self.table_types(src, scope)) for src in froms]
        out = []
        for p in select.expressions:
            if isinstance(p, exp.Star) or isinstance(p, exp.Column) and isinstance(p.this, exp.Star):
                cols = [c for a, c in srcs if not isinstance(p, exp.Column) or a.lower() == p.table.lower()]
                if not cols or None in cols:
                    return out
                out += [c for cs in cols for c in cs]
            else:
                out.append((p.alias_or_name, self.hint(p, srcs, scope)))
        return out

    def table_types(self, src, scope):
        """(name, declared T-SQL type) of a table's or view's columns, or None where they are not known."""
        if not isinstance(src, exp.Table) or not isinstance(src.this, exp.Identifier):
            return None
        db = src.args.get('db').name.lower() if src.args.get('db') else ''
        cat = src.args.get('catalog').name if src.args.get('catalog') else scope.get('db', '')
        if db in ('sys', 'information_schema') or '.' + src.name.lower() in SYSVIEWS:
            return None
        try:
            schema = 'temp' if src.name.startswith('#') else self.schema(cat) if cat else 'main'
            if schema != 'temp':
                stored = self.con.execute('SELECT definition, db FROM "%s".__views WHERE name = ?' % schema, (src.name,)).fetchone()
                if stored:
                    return self.hints(parse(stored[0]), {'vars': {}, 'db': stored[1]}) or None
                cols = self.con.execute('SELECT name, type FROM "%s".__viewcols WHERE view = ? ORDER BY pos' % schema, (src.name,)).fetchall()
                if cols:
                    return cols
            return [(r[1], r[2] or None) for r in self.con.execute('PRAGMA "%s".table_info("%s")' % (schema, src.name))] or None
        except (sqlite3.Error, SqlError, sqlglot.errors.ParseError):
            return None

    def hint(self, q, srcs, scope):
        """The T-SQL type of a projected expression where SQLite cannot tell it (casts, variables, literals,
        string concatenation, CASE, columns of views and subqueries)."""
        q = q.this if isinstance(q, (exp.Alias, exp.Paren)) else q
        if isinstance(q, exp.Cast):
            return q.to.sql(dialect=TS)
        if isinstance(q, exp.Column) and q.name.startswith('@'):
            return scope['vars'].get(q.name.lower(), (None, None))[1]
        if isinstance(q, exp.Anonymous) and q.name.upper() == 'CONVERT':
            return q.expressions[0].sql(dialect=TS)
        if isinstance(q, exp.Count):
            return 'INT'
        if isinstance(q, exp.National) or isinstance(q, exp.Concat):
            return 'NVARCHAR'
        if isinstance(q, exp.Literal):
            return 'VARCHAR' if q.is_string else 'INT' if re.match(r'-?\d{1,9}$', q.name) else None
        if isinstance(q, exp.Case):
            return next(filter(None, (self.hint(e, srcs, scope) for e in [i.args.get('true') for i in q.args['ifs']] + [q.args.get('default')] if e)), None)
        if isinstance(q, exp.Add):  # + of two strings concatenates them
            a, b = self.hint(q.this, srcs, scope), self.hint(q.expression, srcs, scope)
            strings = [t for t in (a, b) if t and base_type(t)[0] in ('VARCHAR', 'NVARCHAR', 'CHAR', 'NCHAR', 'TEXT', 'NTEXT')]
            return ('NVARCHAR' if any(t.upper().startswith('N') for t in strings) else 'VARCHAR') if len(strings) == 2 else None
        if isinstance(q, (exp.Sum, exp.Max, exp.Min, exp.Coalesce)):  # an aggregate of a column is of its type
            return self.hint(q.this, srcs, scope)
        if isinstance(q, exp.Column):
            for alias, cols in srcs:
                if cols and (not q.table or alias.lower() == q.table.lower()):
                    t = next((t for n, t in cols if n.lower() == q.name.lower()), None)
                    if t:
                        return t
        return None

    def rewrite(self, n, scope, view):
        if isinstance(n, exp.Column):
            if n.name.startswith('@'):
                name = n.name.lower()
                if not name.startswith('@__') and name not in scope['vars']:
                    raise SqlError(137, 'Must declare the scalar variable "%s".' % name)
                return exp.Column(this=exp.Identifier(this=name.replace('@', '@', 1), quoted=False))
            if n.table and n.args.get('db'):
                n.set('db', None)
            return n
        if isinstance(n, exp.Table):
            return self.rewrite_table(n, scope, view)
        if isinstance(n, exp.Add):
            return exp.Anonymous(this='TADD', expressions=[n.this, n.expression])
        if isinstance(n, exp.Cast):
            return self.cast(n.this, n.to.sql(dialect=TS))
        if isinstance(n, exp.Anonymous):
            name = n.name.upper()
            if name == 'CONVERT':
                t = n.expressions[0]
                style = n.expressions[2] if len(n.expressions) > 2 else None
                return self.cast(n.expressions[1], t.sql(dialect=TS) if not isinstance(t, exp.Column) else t.name, style)
            if name in ('LEFT', 'RIGHT'):
                return exp.Anonymous(this='T' + name, expressions=n.expressions)
            if name in ('DATEADD', 'DATEDIFF', 'DATEPART', 'DATENAME') and isinstance(n.expressions[0], exp.Column):
                n.expressions[0].replace(exp.Literal.string(n.expressions[0].name))
            if name == 'OBJECT_ID':
                return self.object_id(n, scope)
            if name in ('OBJECT_NAME', 'COL_NAME'):  # names compare as the server's collation does, case aside
                return exp.Paren(this=exp.Collate(this=exp.Anonymous(this='T' + name, expressions=n.expressions),
                                                  expression=exp.Var(this='NOCASE')))
            if name in ('SCOPE_IDENTITY', 'IDENT_CURRENT'):
                return exp.Column(this=exp.Identifier(this='@__identity', quoted=False))
            if name == 'DB_NAME':
                return exp.Literal.string(self.db)
            if name == 'DB_ID':
                return exp.Literal.number(1)
            if name in ('USER_NAME', 'SUSER_SNAME', 'SUSER_NAME', 'HOST_NAME', 'APP_NAME'):
                return exp.Literal.string('sa')
            if name == 'SERVERPROPERTY':
                return exp.Literal.string({'ENGINEEDITION': '3', 'EDITION': 'Developer Edition'}.get(n.expressions[0].name.upper(), VERSION))
            if name == 'ERROR_MESSAGE':
                err = scope.get('caught')
                return exp.Literal.string(err.msg if err else '') if err else exp.Null()
            if name == 'ERROR_NUMBER':
                err = scope.get('caught')
                return exp.Literal.number(err.number) if err else exp.Null()
        return n

    def cast(self, value, tsql_type, style=None):
        b, a1, a2 = base_type(tsql_type)
        b = b or tsql_type.upper()
        b = {'BOOLEAN': 'BIT', 'TIMESTAMP': 'DATETIME', 'INTEGER': 'INT', 'DOUBLE': 'FLOAT'}.get(b, b)
        if b in ('INT', 'BIGINT', 'SMALLINT', 'TINYINT'):
            return exp.Cast(this=value, to=exp.DataType.build('INTEGER'))
        args = [value, exp.Literal.string(b)]
        if a1 and b in ('VARCHAR', 'NVARCHAR', 'CHAR', 'NCHAR'):
            args.append(exp.Literal.number(-1 if a1.upper() == 'MAX' else int(a1)))
            if style is not None:
                args.append(style)
        return exp.Anonymous(this='TCAST', expressions=args)

    def object_id(self, n, scope):
        arg = n.expressions[0]
        if isinstance(arg, exp.Column) and arg.name.startswith('@'):
            name = scope['vars'].get(arg.name.lower(), (None,))[0]
        elif isinstance(arg, exp.Literal):
            name = arg.name
        else:
            return n
        kind = n.expressions[1].name.upper().strip() if len(n.expressions) > 1 else None
        oid = self.find_object(name, kind) if name else None
        return exp.Null() if oid is None else exp.Literal.number(oid)

    def find_object(self, full, kind=None):
        parts = [unq(p) for p in re.findall(r'\[(?:[^\]]|\]\])*\]|"[^"]*"|[^.]+|(?<=\.)(?=\.)', full)]
        name = parts[-1]
        dbn = parts[0] if len(parts) == 3 else None
        if dbn and not self.server.path(dbn, create=False):
            return None
        if name.startswith('#'):
            return None
        schema = self.schema(dbn)
        types = {'U': ('table',), 'V': ('view',), None: ('table', 'view', 'index', 'trigger'), 'TR': ('trigger',)}.get(kind, ())
        if types:
            row = self.con.execute('SELECT rowid FROM "%s".sqlite_master WHERE name = ? COLLATE NOCASE AND type IN (%s)'
                                   % (schema, ','.join("'%s'" % t for t in types)), (name,)).fetchone()
            if row and not name.startswith('__'):
                return row[0]
        if kind in (None, 'P'):
            row = self.con.execute('SELECT rowid FROM "%s".__procs WHERE name = ?' % schema, (name,)).fetchone()
            if row:
                return 1000000 + row[0]
        if kind in (None, 'V'):
            row = self.con.execute('SELECT rowid FROM "%s".__views WHERE name = ?' % schema, (name,)).fetchone()
            if row:
                return 2000000 + row[0]
        return None

    def rewrite_table(self, n, scope, view):
        if isinstance(n.this, exp.Anonymous) and n.this.name.lower() == 'fn_listextendedproperty':
            args = [None if isinstance(a, (exp.Null, exp.Column)) else a.name for a in n.this.expressions] + [None] * 7
            where = ' AND '.join(["(? IS NULL OR name = ?)"] + ['level%d%s IS ?' % (i // 2, ('type', 'name')[i % 2]) for i in range(6)])
            rows = self.con.execute('SELECT level0type, level0name, name, value FROM __props WHERE ' + where,
                                    [args[0], args[0]] + args[1:7]).fetchall()
            sql = ' UNION ALL '.join('SELECT %s AS objtype, %s AS objname, %s AS name, %s AS value' % tuple(
                exp.Literal.string(str(v)).sql() if v is not None else 'NULL' for v in r) for r in rows) or \
                'SELECT NULL AS objtype, NULL AS objname, NULL AS name, NULL AS value WHERE 0'
            sub = exp.Subquery(this=parse_lite(sql), alias=exp.TableAlias(this=exp.Identifier(this=n.alias or 'p', quoted=True)))
            sub.done = True
            return sub
        name = n.name
        db = n.args.get('db').name if n.args.get('db') else ''
        cat = n.args.get('catalog').name if n.args.get('catalog') else scope.get('db', '')
        lname = name.lower()
        sysview = SYSVIEWS.get((db.lower() if db.lower() in ('sys', 'information_schema') else '') + '.' + lname)
        if sysview and (db.lower() in ('sys', 'information_schema') or lname.startswith('sys')):
            schema = self.schema(cat) if cat.lower() != 'master' or lname != 'sysprocesses' else 'main'
            sql = sysview(self, schema, cat or self.db)
            alias = n.alias or name
            sub = exp.Subquery(this=parse_lite(sql), alias=exp.TableAlias(this=exp.Identifier(this=alias, quoted=True)))
            sub.done = True
            return sub
        if name.startswith('#'):
            return exp.Table(this=exp.Identifier(this=name, quoted=True), db=exp.Identifier(this='temp', quoted=True), alias=n.args.get('alias'))
        schema = self.schema(cat) if cat else 'main'
        stored = self.con.execute('SELECT definition, db FROM "%s".__views WHERE name = ?' % schema, (name,)).fetchone()
        if stored:  # a view that reaches another database: its query in place of its name
            if view:
                raise SqlError(4508, 'A view cannot use the view %s that reaches another database.' % name)
            sub = exp.Subquery(this=parse_lite(self.translate(stored[0], {'vars': {}, 'db': stored[1]})[0]),
                               alias=exp.TableAlias(this=exp.Identifier(this=n.alias or name, quoted=True)))
            sub.done = True
            return sub
        n.set('catalog', None)
        if view and schema != view:
            raise SqlError(4508, 'Views cannot reference another database in SQLite (%s).' % cat)
        n.set('db', None if view else exp.Identifier(this=schema, quoted=True))
        return n


def walk(node, fun):
    """Like Expression.transform, but also visits the children of a replaced node."""
    new = fun(node)
    if isinstance(new, exp.Expression) and not getattr(new, 'done', False):
        exp.replace_children(new, lambda c: walk(c, fun))
    if new is not node and isinstance(new, exp.Expression):
        new.parent = node.parent
    return new


def parse_lite(sql):
    return sqlglot.parse_one(sql, read=LT)


def close_paren(toks, i):
    depth = 0
    for j in range(i, len(toks)):
        if toks[j].text == '(':
            depth += 1
        elif toks[j].text == ')':
            depth -= 1
            if depth == 0:
                return j
    return len(toks) - 1


def foreign_key(toks):
    """A T-SQL foreign key ('[CONSTRAINT n] [FOREIGN KEY [(a, ...)]] REFERENCES [dbo].[t] [(b, ...)] [ON DELETE|UPDATE
    action] [NOT FOR REPLICATION]') as SQLite writes it, and the index of the token after it. SQLite keeps the key for
    sys.foreign_keys (pragma foreign_key_list); it does not enforce it (PRAGMA foreign_keys stays off)."""
    texts, ups = [t.text for t in toks], [t.up for t in toks]

    def names(p):
        return ', '.join('"%s"' % unq(t.text) for t in toks[p + 1:close_paren(toks, p)] if t.kind in ('word', 'qid'))
    out, i = [], 0
    if ups[0] == 'CONSTRAINT':
        out.append('CONSTRAINT "%s"' % unq(texts[1]))
        i = 2
    if ups[i] == 'FOREIGN':
        i += 2
        if texts[i] == '(':
            out.append('FOREIGN KEY (%s)' % names(i))
            i = close_paren(toks, i) + 1
    i += 1
    table = None
    while i < len(toks) and (texts[i] == '.' or toks[i].kind in ('word', 'qid') and (table is None or texts[i - 1] == '.')):
        if texts[i] != '.':
            table = unq(texts[i])
        i += 1
    out.append('REFERENCES "%s"' % table)
    if i < len(toks) and texts[i] == '(':
        out.append('(%s)' % names(i))
        i = close_paren(toks, i) + 1
    while i + 2 < len(toks) and ups[i] == 'ON' and ups[i + 1] in ('DELETE', 'UPDATE'):
        k = i + (4 if ups[i + 2] in ('NO', 'SET') else 3)
        out.append(' '.join(t.upper() for t in texts[i:k]))
        i = k
    if ups[i:i + 3] == ['NOT', 'FOR', 'REPLICATION']:
        i += 3
    return ' '.join(out), i


def split_commas(toks):
    parts, cur, depth = [], [], 0
    for t in toks:
        if t.text == '(':
            depth += 1
        elif t.text == ')':
            depth -= 1
        if t.text == ',' and depth == 0:
            parts.append(cur)
            cur = []
        else:
            cur.append(t)
    if cur:
        parts.append(cur)
    return parts


def parse_param_decls(text):
    """'@a int, @b nvarchar(10) output' -> [(name, default, decl)]."""
    out = []
    for part in split_commas(tokenize(text)):
        name = part[0].text.lower()
        rest = [t for t in part[1:] if t.up not in ('OUTPUT', 'OUT', 'READONLY', 'AS')]
        eq = next((i for i, t in enumerate(rest) if t.text == '='), None)
        decl = ' '.join(t.text for t in (rest[:eq] if eq is not None else rest))
        default = None
        if eq is not None:
            d = rest[eq + 1:]
            default = None if d[0].up == 'NULL' else to_num(d[0].text) if d[0].kind == 'num' else unq_str(d[0].text)
        out.append((name, default, decl))
    return out


def decls_map(decls):
    return [(n, d) for n, v, d in decls]


def unq_str(s):
    if s[0] in 'Nn':
        s = s[1:]
    return s[1:-1].replace("''", "'") if s.startswith("'") else s


def split_procedure(definition):
    """Stored text after the procedure name -> (parameters, body)."""
    toks = tokenize(definition)
    depth, i = 0, 0
    while i < len(toks):
        t = toks[i]
        if t.text == '(':
            depth += 1
        elif t.text == ')':
            depth -= 1
        elif t.up == 'AS' and depth == 0:
            break
        i += 1
    head = toks[:i]
    w = next((k for k, t in enumerate(head) if t.up == 'WITH'), len(head))
    head = head[:w]
    if head and head[0].text == '(':
        head = head[1:-1]
    pos = 0
    for t in toks[:i + 1]:
        pos = definition.index(t.text, pos) + len(t.text)
    return parse_param_decls(' '.join(t.text for t in head)) if head else [], definition[pos:]


VERSION = 'Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (Alrizo SQLite stand-in)'


# ---------------------------------------------------------------- catalog views

def _objects(s, schema, dbname):
    return ("SELECT name COLLATE NOCASE AS name, rowid AS id, rowid AS object_id, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' "
            "WHEN 'trigger' THEN 'TR' ELSE 'IX' END AS xtype, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' "
            "WHEN 'trigger' THEN 'TR' ELSE 'IX' END AS type, CASE type WHEN 'table' THEN 'USER_TABLE' WHEN 'view' "
            "THEN 'VIEW' ELSE upper(type) END AS type_desc, 1 AS uid, 1 AS schema_id, 0 AS parent_obj, "
            "0 AS parent_object_id, 0 AS is_ms_shipped, '2000-01-01 00:00:00.000' AS crdate, "
            "'2000-01-01 00:00:00.000' AS create_date FROM \"%s\".sqlite_master WHERE name NOT LIKE '\\_\\_%%' ESCAPE '\\' "
            "AND name NOT LIKE 'sqlite%%' UNION ALL SELECT name COLLATE NOCASE, 1000000 + rowid, 1000000 + rowid, 'P', 'P', "
            "'SQL_STORED_PROCEDURE', 1, 1, 0, 0, 0, '2000-01-01 00:00:00.000', '2000-01-01 00:00:00.000' "
            "FROM \"%s\".__procs UNION ALL SELECT name COLLATE NOCASE, 2000000 + rowid, 2000000 + rowid, 'V', 'V', 'VIEW', 1, 1, "
            "0, 0, 0, '2000-01-01 00:00:00.000', '2000-01-01 00:00:00.000' FROM \"%s\".__views" % (schema, schema, schema))


def _columns(s, schema, dbname):
    return ("SELECT '%s' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, "
            "p.cid + 1 AS ORDINAL_POSITION, p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.\"notnull\" THEN 'NO' ELSE 'YES' END "
            "AS IS_NULLABLE, lower(CASE WHEN instr(p.type, '(') THEN substr(p.type, 1, instr(p.type, '(') - 1) "
            "WHEN p.type = 'INTEGER' THEN 'int' WHEN instr(p.type, ' ') THEN substr(p.type, 1, instr(p.type, ' ') - 1) ELSE p.type END) AS DATA_TYPE, CASE WHEN instr(p.type, '(') AND "
            "p.type LIKE '%%CHAR%%' THEN CASE WHEN p.type LIKE '%%(1073741823)' THEN -1 ELSE CAST(substr(p.type, instr(p.type, '(') + 1) "
            "AS INTEGER) END END AS CHARACTER_MAXIMUM_LENGTH, NULL AS NUMERIC_PRECISION, NULL AS NUMERIC_SCALE, "
            "m.rowid AS object_id, m.rowid AS id, p.name COLLATE NOCASE AS name, p.cid + 1 AS column_id, p.cid + 1 AS colid, "
            "1 - p.\"notnull\" AS is_nullable, CASE WHEN p.pk AND p.type = 'INTEGER' THEN 1 ELSE 0 END AS is_identity "
            "FROM \"%s\".sqlite_master m JOIN pragma_table_info(m.name, '%s') p WHERE m.type IN ('table', 'view') "
            "AND m.name NOT LIKE '\\_\\_%%' ESCAPE '\\'" % (dbname.replace("'", "''"), schema, schema))


def _tables(s, schema, dbname):
    return ("SELECT '%s' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME, CASE type WHEN 'table' THEN "
            "'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM \"%s\".sqlite_master WHERE type IN ('table', 'view') AND "
            "name NOT LIKE '\\_\\_%%' ESCAPE '\\' AND name NOT LIKE 'sqlite%%'" % (dbname.replace("'", "''"), schema))


FK_BASE = 3000000


def _foreign_keys(s, schema, dbname):
    """One row per foreign key that SQLite keeps, named FK_<table>_<column> as XPO names them; its id is FK_BASE +
    1000 * its table's id + its number in the table."""
    return ("SELECT ('FK_' || m.name || '_' || f.\"from\") COLLATE NOCASE AS name, %d + 1000 * m.rowid + f.id AS object_id, "
            "m.rowid AS parent_object_id, r.rowid AS referenced_object_id, 1 AS schema_id, 'F' AS type, "
            "'FOREIGN_KEY_CONSTRAINT' AS type_desc, 0 AS is_ms_shipped, 0 AS is_disabled, 0 AS is_not_trusted, "
            "CASE f.on_delete WHEN 'CASCADE' THEN 1 WHEN 'SET NULL' THEN 2 WHEN 'SET DEFAULT' THEN 3 ELSE 0 END AS delete_referential_action, "
            "CASE f.on_update WHEN 'CASCADE' THEN 1 WHEN 'SET NULL' THEN 2 WHEN 'SET DEFAULT' THEN 3 ELSE 0 END AS update_referential_action "
            "FROM \"%s\".sqlite_master m JOIN pragma_foreign_key_list(m.name, '%s') f LEFT JOIN \"%s\".sqlite_master r "
            "ON r.type = 'table' AND r.name = f.\"table\" COLLATE NOCASE WHERE m.type = 'table' AND f.seq = 0 "
            "AND m.name NOT LIKE '\\_\\_%%' ESCAPE '\\'" % (FK_BASE, schema, schema, schema))


def _foreign_key_columns(s, schema, dbname):
    """One row per column of a foreign key; the referenced column is the primary key's where the key names none."""
    return ("SELECT %d + 1000 * m.rowid + f.id AS constraint_object_id, f.seq + 1 AS constraint_column_id, "
            "m.rowid AS parent_object_id, pc.cid + 1 AS parent_column_id, r.rowid AS referenced_object_id, "
            "rc.cid + 1 AS referenced_column_id FROM \"%s\".sqlite_master m JOIN pragma_foreign_key_list(m.name, '%s') f "
            "JOIN pragma_table_info(m.name, '%s') pc ON pc.name = f.\"from\" COLLATE NOCASE LEFT JOIN \"%s\".sqlite_master r "
            "ON r.type = 'table' AND r.name = f.\"table\" COLLATE NOCASE LEFT JOIN pragma_table_info(r.name, '%s') rc "
            "ON CASE WHEN f.\"to\" IS NULL THEN rc.pk = f.seq + 1 ELSE rc.name = f.\"to\" COLLATE NOCASE END "
            "WHERE m.type = 'table' AND m.name NOT LIKE '\\_\\_%%' ESCAPE '\\'" % (FK_BASE, schema, schema, schema, schema, schema))


def _databases(s, schema, dbname):
    names = sorted(set(['master'] + list(s.server.dbnames.values())), key=str.lower)
    return ' UNION ALL '.join("SELECT '%s' COLLATE NOCASE AS name, %d AS database_id, %d AS dbid" % (n.replace("'", "''"), i + 1, i + 1)
                              for i, n in enumerate(names))


def _processes(s, schema, dbname):
    with s.server.lock:
        rows = [(k, v.login_time) for k, v in s.server.sessions.items()]
    return ' UNION ALL '.join("SELECT %d AS spid, '%s' AS login_time, 'sa' AS loginame, 'localhost' AS hostname, 1 AS uid, "
                              "'' AS program_name, 0 AS blocked, 1 AS dbid" % r for r in rows)


SYSVIEWS = {'.sysobjects': _objects, 'sys.objects': _objects, 'sys.all_objects': _objects,
            'sys.tables': lambda s, sc, d: 'SELECT * FROM (%s) WHERE type = \'U\'' % _objects(s, sc, d),
            'sys.views': lambda s, sc, d: 'SELECT * FROM (%s) WHERE type = \'V\'' % _objects(s, sc, d),
            'sys.procedures': lambda s, sc, d: 'SELECT * FROM (%s) WHERE type = \'P\'' % _objects(s, sc, d),
            'information_schema.columns': _columns, 'sys.columns': _columns, '.syscolumns': _columns,
            'information_schema.tables': _tables, 'sys.databases': _databases, '.sysdatabases': _databases,
            '.sysprocesses': _processes, 'sys.sysprocesses': _processes, 'sys.dm_exec_sessions': _processes,
            'sys.foreign_keys': _foreign_keys, 'sys.foreign_key_columns': _foreign_key_columns,
            'sys.schemas': lambda s, sc, d: "SELECT 'dbo' AS name, 1 AS schema_id",
            'sys.extended_properties': lambda s, sc, d: 'SELECT 0 AS major_id, 0 AS minor_id, 0 AS class, name, value FROM "%s".__props '
                                                        'WHERE level0type IS NULL' % sc}


# ---------------------------------------------------------------- the TDS connection

def read_type_value(buf, i):
    """Reads TYPE_INFO and a value of an RPC parameter: (value, T-SQL type, new offset)."""
    t = buf[i]
    i += 1
    fixed = {0x30: (1, 'TINYINT'), 0x32: (1, 'BIT'), 0x34: (2, 'SMALLINT'), 0x38: (4, 'INT'), 0x7F: (8, 'BIGINT'),
             0x3B: (4, 'REAL'), 0x3E: (8, 'FLOAT'), 0x3D: (8, 'DATETIME'), 0x3A: (4, 'SMALLDATETIME'),
             0x3C: (8, 'MONEY'), 0x7A: (4, 'SMALLMONEY'), 0x1F: (0, 'INT')}
    if t in fixed:
        n, decl = fixed[t]
        return decode_fixed(t, buf[i:i + n], decl), decl, i + n
    if t in (0x26, 0x68, 0x6D, 0x6E, 0x6F, 0x24):
        size = buf[i]
        n = buf[i + 1]
        raw = buf[i + 2:i + 2 + n]
        decl = {0x26: {1: 'TINYINT', 2: 'SMALLINT', 4: 'INT', 8: 'BIGINT'}.get(size, 'INT'), 0x68: 'BIT',
                0x6D: 'FLOAT', 0x6E: 'MONEY', 0x6F: 'DATETIME', 0x24: 'UNIQUEIDENTIFIER'}[t]
        code = {0x26: {1: 0x30, 2: 0x34, 4: 0x38, 8: 0x7F}.get(n), 0x68: 0x32, 0x6D: {4: 0x3B, 8: 0x3E}.get(n),
                0x6E: {4: 0x7A, 8: 0x3C}.get(n), 0x6F: {4: 0x3A, 8: 0x3D}.get(n), 0x24: 0x24}[t]
        return (decode_fixed(code, raw, decl) if n else None), decl, i + 2 + n
    if t in (0x6A, 0x6C):
        p, s, n = buf[i + 1], buf[i + 2], buf[i + 3]
        raw = buf[i + 4:i + 4 + n]
        v = None
        if n:
            v = int.from_bytes(raw[1:], 'little') / 10 ** s * (1 if raw[0] else -1)
        return v, 'DECIMAL(%d,%d)' % (p, s), i + 4 + n
    if t == 0x28:
        n = buf[i]
        v = (datetime.date(1, 1, 1) + datetime.timedelta(days=int.from_bytes(buf[i + 1:i + 4], 'little'))).isoformat() if n else None
        return v, 'DATE', i + 1 + n
    if t in (0x29, 0x2A, 0x2B):
        scale, n = buf[i], buf[i + 1]
        raw = buf[i + 2:i + 2 + n]
        v = None
        if n:
            tl = {0: 3, 1: 3, 2: 3, 3: 4, 4: 4}.get(scale, 5)
            ticks = int.from_bytes(raw[:tl], 'little')
            secs = ticks / 10 ** scale
            if t == 0x29:
                v = (datetime.datetime(1900, 1, 1) + datetime.timedelta(seconds=secs)).strftime('%H:%M:%S')
            else:
                days = int.from_bytes(raw[tl:tl + 3], 'little')
                v = fmt_dt(datetime.datetime(1, 1, 1) + datetime.timedelta(days=days, seconds=secs))
        return v, {0x29: 'TIME', 0x2A: 'DATETIME2', 0x2B: 'DATETIMEOFFSET'}[t], i + 2 + n
    if t in (0xA5, 0xA7, 0xAD, 0xAF, 0xE7, 0xEF):
        maxlen = struct.unpack_from('<H', buf, i)[0]
        i += 2
        if t in (0xA7, 0xAF, 0xE7, 0xEF):
            i += 5
        decl = {0xA5: 'VARBINARY', 0xA7: 'VARCHAR', 0xAD: 'BINARY', 0xAF: 'CHAR', 0xE7: 'NVARCHAR', 0xEF: 'NCHAR'}[t]
        decl += '(MAX)' if maxlen == 0xFFFF else '(%d)' % (maxlen // 2 if t in (0xE7, 0xEF) else maxlen)
        if maxlen == 0xFFFF:
            raw, i = read_plp(buf, i)
        else:
            n = struct.unpack_from('<H', buf, i)[0]
            i += 2
            raw = None if n == 0xFFFF else buf[i:i + n]
            i += 0 if raw is None else n
        if raw is None:
            return None, decl, i
        if t in (0xE7, 0xEF):
            return raw.decode('utf-16-le'), decl, i
        if t in (0xA7, 0xAF):
            return raw.decode('cp1250', 'replace'), decl, i
        return bytes(raw), decl, i
    if t in (0x22, 0x23, 0x63):
        i += 4
        if t != 0x22:
            i += 5
        n = struct.unpack_from('<i', buf, i)[0]
        i += 4
        if n < 0:
            return None, {0x22: 'IMAGE', 0x23: 'TEXT', 0x63: 'NTEXT'}[t], i
        raw = buf[i:i + n]
        v = raw.decode('utf-16-le') if t == 0x63 else raw.decode('cp1250', 'replace') if t == 0x23 else bytes(raw)
        return v, {0x22: 'IMAGE', 0x23: 'TEXT', 0x63: 'NTEXT'}[t], i + n
    if t == 0xF1:
        i += 1 if buf[i] == 0 else 1
        raw, i = read_plp(buf, i)
        return None if raw is None else raw.decode('utf-16-le'), 'XML', i
    raise SqlError(8016, 'The incoming RPC request has a parameter of type 0x%02X that this server does not read.' % t)


def read_plp(buf, i):
    total = struct.unpack_from('<Q', buf, i)[0]
    i += 8
    if total == 0xFFFFFFFFFFFFFFFF:
        return None, i
    out = b''
    while True:
        n = struct.unpack_from('<I', buf, i)[0]
        i += 4
        if n == 0:
            return out, i
        out += buf[i:i + n]
        i += n


def decode_fixed(t, raw, decl):
    if t == 0x1F:
        return None
    if t in (0x30, 0x34, 0x38, 0x7F):
        return int.from_bytes(raw, 'little', signed=t != 0x30)
    if t == 0x32:
        return 1 if raw[0] else 0
    if t == 0x3B:
        return struct.unpack('<f', raw)[0]
    if t == 0x3E:
        return struct.unpack('<d', raw)[0]
    if t == 0x3C:
        hi, lo = struct.unpack('<iI', raw)
        return ((hi << 32) | lo) / 10000
    if t == 0x7A:
        return struct.unpack('<i', raw)[0] / 10000
    if t == 0x3D:
        days, ticks = struct.unpack('<iI', raw)
        return fmt_dt(datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3)))
    if t == 0x3A:
        days, mins = struct.unpack('<HH', raw)
        return fmt_dt(datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, minutes=mins))
    if t == 0x24:
        return str(uuid.UUID(bytes_le=bytes(raw))).upper()
    raise SqlError(8016, 'Unknown fixed type 0x%02X' % t)


class Handler(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size = 4096
        self.session = None
        self.request.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)

    def recv(self, n):
        b = b''
        while len(b) < n:
            c = self.request.recv(n - len(b))
            if not c:
                raise ConnectionError()
            b += c
        return b

    def read_message(self):
        data, typ, status = b'', None, 0
        while True:
            h = self.recv(8)
            typ, st, length = h[0], h[1], struct.unpack('>H', h[2:4])[0]
            status |= st
            data += self.recv(length - 8)
            if st & 1:
                return typ, status, data

    def send(self, typ, data):
        size = self.packet_size - 8
        chunks = [data[i:i + size] for i in range(0, len(data), size)] or [b'']
        for k, c in enumerate(chunks):
            last = k == len(chunks) - 1
            self.request.sendall(struct.pack('>BBHHBB', typ, 1 if last else 0, len(c) + 8, 0, (k + 1) % 256, 0) + c)

    def handle(self):
        try:
            while True:
                typ, status, data = self.read_message()
                if typ == 0x12:
                    self.send(4, self.prelogin())
                elif typ == 0x10:
                    self.send(4, self.login(data))
                elif typ == 0x06:
                    self.send(4, tok_done(DONE, 0x20))
                elif typ in (0x01, 0x03, 0x0E):
                    if status & 0x18 and self.session:
                        self.reset(keep_tran=not status & 0x08)
                    self.send(4, self.request_(typ, data))
                else:
                    return
        except (ConnectionError, OSError):
            pass
        finally:
            if self.session:
                self.session.close()

    def prelogin(self):
        opts = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        head_len = len(opts) * 5 + 1
        head, body = b'', b''
        for k, v in opts:
            head += struct.pack('>BHH', k, head_len + len(body), len(v))
            body += v
        return head + b'\xff' + body

    def login(self, d):
        self.packet_size = max(512, min(struct.unpack_from('<I', d, 8)[0], 32767))

        def field(off):
            ib, cch = struct.unpack_from('<HH', d, off)
            return d[ib:ib + cch * 2].decode('utf-16-le')
        database = field(68) or 'master'
        try:
            self.session = Session(self.server.state, database)
        except Exception as e:
            return tok_msg(4060, 'Cannot open database "%s" requested by the login. The login failed. (%s)' % (database, e), 11) + tok_done(DONE, 2)
        out = tok_env(1, bvar(self.session.db), bvar('master'))
        out += tok_msg(5701, "Changed database context to '%s'." % self.session.db, 0, info=True)
        out += tok_env(7, b'\x05' + COLL, b'\x00')
        out += tok_env(4, bvar(str(self.packet_size)), bvar(str(self.packet_size)))
        ack = b'\x01' + struct.pack('>I', 0x74000004) + bvar('Microsoft SQL Server') + bytes([15, 0, 0x07, 0xD0])
        out += b'\xAD' + struct.pack('<H', len(ack)) + ack
        if d[27] & 0x10:
            out += b'\xAE\xff'
        return out + tok_done(DONE, 0)

    def reset(self, keep_tran):
        """sp_reset_connection, which the client asks for when it takes a pooled connection again."""
        s = self.session
        if s.trancount and not keep_tran:
            s.trancount = 0
            s.con.execute('ROLLBACK')
        s.nocount = s.fmtonly = False
        if s.db.lower() != s.login_db.lower() and not s.trancount:
            s.use(s.login_db)

    def request_(self, typ, data):
        s = self.session
        s.out = []
        hdr = struct.unpack_from('<I', data, 0)[0] if len(data) >= 4 else 0
        body = data[hdr:] if 4 <= hdr <= len(data) else data
        try:
            if typ == 0x01:
                try:
                    s.run_batch(body.decode('utf-16-le'))
                except (Break, Continue):
                    pass
                s.emit(tok_done(DONE, 0))
            elif typ == 0x0E:
                self.tm_request(body)
                s.emit(tok_done(DONE, 0))
            else:
                self.rpc(body)
        except SqlError as e:
            print('error %d: %s' % (e.number, e.msg), file=sys.stderr, flush=True)
            s.error = e.number
            s.emit(tok_msg(e.number, e.msg, e.cls))
            s.emit(tok_done(DONEPROC if typ == 0x03 else DONE, 0x02))
        except Exception as e:
            import traceback
            traceback.print_exc()
            s.emit(tok_msg(50000, '%s: %s' % (type(e).__name__, e), 16))
            s.emit(tok_done(DONEPROC if typ == 0x03 else DONE, 0x02))
        return b''.join(s.out)

    def tm_request(self, body):
        s = self.session
        req = struct.unpack_from('<H', body, 0)[0]
        if req == 5:
            s.begin()
        elif req == 7:
            s.commit()
            if len(body) > 3 and body[2 + 1 + body[2] * 2] & 1:
                s.begin()
        elif req == 8:
            s.rollback()
            if len(body) > 3 and body[2 + 1 + body[2] * 2] & 1:
                s.begin()
        elif req == 9:
            s.con.execute('SAVEPOINT "%s"' % body[3:3 + body[2] * 2].decode('utf-16-le'))
        else:
            raise SqlError(8509, 'Distributed transactions are not supported by this server.')

    def rpc(self, body):
        s = self.session
        i = 0
        while i < len(body):
            n = struct.unpack_from('<H', body, i)[0]
            i += 2
            if n == 0xFFFF:
                pid = struct.unpack_from('<H', body, i)[0]
                i += 2
                name = {10: 'sp_executesql', 15: 'sp_unprepare'}.get(pid, 'proc#%d' % pid)
            else:
                name = body[i:i + n * 2].decode('utf-16-le')
                i += n * 2
            i += 2  # option flags
            args = []
            while i < len(body) and body[i] not in (0x80, 0xFF):
                ln = body[i]
                pname = body[i + 1:i + 1 + ln * 2].decode('utf-16-le').lower() or None
                i += 1 + ln * 2
                flags = body[i]
                i += 1
                v, decl, i = read_type_value(body, i)
                args.append((pname, v, decl, bool(flags & 1)))
            if i < len(body):
                i += 1
            parts = [unq(p) for p in re.findall(r'\[(?:[^\]]|\]\])*\]|[^.]+', name)]
            dbn = parts[0] if len(parts) == 3 else None
            if parts[-1].lower() == 'sp_unprepare':
                rc, outs = 0, []
            else:
                rc, outs = s.call(parts[-1], dbn, [(a[0], a[1], a[2], a[3]) for a in args], True)
            s.emit(b'\x79' + struct.pack('<i', int(rc or 0)))
            for k, (a, o) in enumerate(zip(args, outs)):
                if a[3] and o is not None:
                    value, decl = o[0], o[1] or a[2]
                    t = tds_type(decl)
                    try:
                        enc = t[1](value)
                    except (ValueError, TypeError):
                        t = NVAR(False)
                        enc = t[1](value)
                    s.emit(b'\xAC' + struct.pack('<H', k) + bvar(a[0] or '') + b'\x01' + struct.pack('<IH', 0, 0x0009) + t[0] + enc)
            s.emit(tok_done(DONEPROC, 0x01 if i < len(body) else 0))


class TCPServer(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    ap = argparse.ArgumentParser(description='SQL Server stand-in (TDS over SQLite through sqlglot)')
    ap.add_argument('--port', type=int, default=1433)
    ap.add_argument('--host', default='127.0.0.1')
    ap.add_argument('--data', default=os.path.join(os.getcwd(), 'sqlserver-data'))
    a = ap.parse_args()
    os.makedirs(a.data, exist_ok=True)
    srv = TCPServer((a.host, a.port), Handler)
    srv.state = Server(a.data)
    print('SQL Server stand-in listening on %s,%d, data in %s' % (a.host, a.port, a.data), flush=True)
    srv.serve_forever()


if __name__ == '__main__':
    main()
