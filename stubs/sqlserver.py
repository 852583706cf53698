# Stands in for Microsoft SQL Server, which can't be had here: speaks the TDS that SqlClient needs
# and hands the SQL on to SQLite. Usage: sqlserver.py SCHEMA.sql DATABASE.db [PORT]
import datetime, os, re, socket, sqlite3, struct, sys, threading

schema, db = sys.argv[1:3]
port = int(sys.argv[3]) if len(sys.argv) > 3 else 1433
EPOCH = datetime.datetime(1900, 1, 1)
COLLATION = bytes.fromhex('0904d00034')
sqlite3.register_converter('DATETIME', lambda b: datetime.datetime.fromisoformat(b.decode()))


def lite(sql):
    sql = re.sub(r'IDENTITY\(\d+,\s*\d+\)|\(MAX\)', '', sql, flags=re.I)
    return re.sub(r'GETDATE\(\)', "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))", sql, flags=re.I)


def bvar(text):
    return bytes([len(text)]) + text.encode('utf-16le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(status, cmd, count):
    return struct.pack('<BHHQ', 0xFD, status, cmd, count)


PRELOGIN = bytes.fromhex('00000b00060100110001ff0f000000000002')
LOGIN = (token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
         + token(0xAD, bytes.fromhex('0174000004') + bvar('sqlserver') + bytes.fromhex('0f000000')) + done(0, 0, 0))
TYPES = {int: b'\x26\x04', datetime.datetime: b'\x6f\x08', str: b'\xe7\xff\xff' + COLLATION}


def error(message):
    text = str(message)
    body = struct.pack('<iBBH', 50000, 1, 16, len(text)) + text.encode('utf-16le') + bvar('sqlserver') + bvar('')
    return token(0xAA, body + struct.pack('<i', 1)) + done(2, 0, 0)


def recv(s, n):
    data = b''
    while len(data) < n:
        chunk = s.recv(n - len(data))
        if not chunk:
            raise ConnectionError
        data += chunk
    return data


def message(s):
    data = b''
    while True:
        head = recv(s, 8)
        data += recv(s, struct.unpack('>H', head[2:4])[0] - 8)
        if head[1] & 1:
            return head[0], data


def send(s, data):
    for i in range(0, len(data), 4088):
        part = data[i:i + 4088]
        s.sendall(struct.pack('>BBHHBB', 4, i + 4088 >= len(data), len(part) + 8, 0, 1, 0) + part)


def parameters(d, p):
    values = []
    while p < len(d):
        name = d[p + 1:p + 1 + 2 * d[p]].decode('utf-16le')
        p += 2 + 2 * d[p]
        kind = d[p]
        if kind == 0xE7 and d[p + 1:p + 3] == b'\xff\xff':
            value, null, p = b'', d[p + 8:p + 16] == b'\xff' * 8, p + 16
            while not null:
                size = struct.unpack_from('<I', d, p)[0]
                value, p = value + d[p + 4:p + 4 + size], p + 4 + size
                if not size:
                    break
            value = None if null else value.decode('utf-16le')
        elif kind == 0xE7:
            size = struct.unpack_from('<H', d, p + 8)[0]
            value = None if size == 0xFFFF else d[p + 10:p + 10 + size].decode('utf-16le')
            p += 10 if value is None else 10 + size
        elif kind in (0x26, 0x6F):
            raw, p = d[p + 3:p + 3 + d[p + 2]], p + 3 + d[p + 2]
            if not raw:
                value = None
            elif kind == 0x26:
                value = int.from_bytes(raw, 'little', signed=True)
            else:
                days, ticks = struct.unpack('<iI', raw)
                value = EPOCH + datetime.timedelta(days=days, milliseconds=ticks * 10 / 3)
        else:
            raise ValueError('parameter type 0x%02X is not taken' % kind)
        values.append((name, value))
    return values[0][1], {name[1:]: value for name, value in values[2:]}


def column(value, kind):
    if value is None:
        return b'\xff' * 8 if kind is str else b'\x00'
    if kind is int:
        return b'\x04' + struct.pack('<i', value)
    if kind is datetime.datetime:
        span = value - EPOCH
        return b'\x08' + struct.pack('<iI', span.days, round(span.seconds * 300 + span.microseconds * 3 / 10000))
    data = str(value).encode('utf-16le')
    return struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + b'\0' * 4


def execute(con, kind, d):
    if kind == 0x12:
        return PRELOGIN
    if kind == 0x10:
        return LOGIN
    start = struct.unpack_from('<I', d)[0]
    if kind == 0x01:
        sql, args = d[start:].decode('utf-16le'), {}
    elif kind == 0x03:
        sql, args = parameters(d, start + 6)
    else:
        raise ValueError('request type 0x%02X is not taken' % kind)
    cur = con.execute(lite(sql), args)
    if not cur.description:
        return done(0x10, 0xC3, cur.rowcount) if cur.rowcount >= 0 else done(0, 0, 0)
    rows = cur.fetchall()
    kinds = [next((type(r[i]) for r in rows if r[i] is not None), str) for i in range(len(cur.description))]
    reply = b'\x81' + struct.pack('<H', len(kinds))
    for (name, *_), k in zip(cur.description, kinds):
        reply += struct.pack('<IH', 0, 1) + TYPES[k] + bvar(name)
    for r in rows:
        reply += b'\xd1' + b''.join(column(v, k) for v, k in zip(r, kinds))
    return reply + done(0x10, 0xC1, len(rows))


def serve(s):
    con = sqlite3.connect(db, detect_types=sqlite3.PARSE_DECLTYPES, isolation_level=None)
    try:
        while True:
            kind, data = message(s)
            try:
                reply = execute(con, kind, data)
            except Exception as e:
                reply = error(e)
            send(s, reply)
    except OSError:
        s.close()
        con.close()


if not os.path.exists(db):
    with sqlite3.connect(db) as con:
        con.executescript(lite(open(schema).read()))
server = socket.create_server(('127.0.0.1', port))
while True:
    threading.Thread(target=serve, args=(server.accept()[0],), daemon=True).start()
