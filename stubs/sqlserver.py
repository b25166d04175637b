# Stand-in for SQL Server: speaks the part of TDS that Mono's System.Data.SqlClient uses, on 127.0.0.1:1433,
# and runs each query on SQLite, loaded from the pubs data file given as the argument. Logins are not checked.
import socketserver, sqlite3, struct, sys

PUBS = open(sys.argv[1]).read()
COLLATION = b'\x09\x04\xd0\x00\x34'


def done(count=0):
    return struct.pack('<BHHQ', 0xfd, 0x10, 0, count)


def nvarchar(value):
    if value is None:
        return b'\xff\xff'
    text = str(value).encode('utf-16-le')
    return struct.pack('<H', len(text)) + text


class Session(socketserver.StreamRequestHandler):
    def handle(self):
        db = sqlite3.connect(':memory:')
        db.executescript(PUBS)
        while True:
            data, status = b'', 0
            while not status & 1:
                header = self.rfile.read(8)
                if len(header) < 8:
                    return
                kind, status, length = struct.unpack('>BBH4x', header)
                data += self.rfile.read(length - 8)
            if kind == 18:  # PRELOGIN: version 0.0.0.0, encryption not supported
                self.send(b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff' + bytes(6) + b'\x02')
            elif kind == 16:  # LOGIN7: collation, LOGINACK for TDS 7.4, DONE
                self.send(b'\xe3\x08\x00\x07\x05' + COLLATION + b'\x00'
                          + b'\xad\x0a\x00\x01\x74\x00\x00\x04\x00\x0b\x00\x00\x00' + done())
            elif kind in (1, 3):  # SQL batch or RPC, each after its ALL_HEADERS
                data = data[struct.unpack('<I', data[:4])[0]:]
                self.send(self.run(db, *(self.rpc(data) if kind == 3 else (data.decode('utf-16-le'), {}))))

    def send(self, data):
        self.wfile.write(struct.pack('>BBHHBB', 4, 1, len(data) + 8, 0, 1, 0) + data)

    def rpc(self, data):
        # sp_executesql by its id and option flags, then the statement, its declarations and each value,
        # each one a name, status flags and NVARCHAR with its maximum length and collation
        pos, params = 6, []
        while pos < len(data):
            name = data[pos + 1:pos + 1 + 2 * data[pos]].decode('utf-16-le')
            pos += 1 + 2 * data[pos] + 9
            size = struct.unpack('<H', data[pos:pos + 2])[0]
            params.append((name[1:], None if size == 0xffff else data[pos + 2:pos + 2 + size].decode('utf-16-le')))
            pos += 2 + size % 0xffff
        return params[0][1], dict(params[2:])

    def run(self, db, sql, params):
        cursor = db.execute(sql, params)
        names = [column[0] for column in cursor.description]
        rows = cursor.fetchall()
        result = struct.pack('<BH', 0x81, len(names))
        for name in names:
            result += struct.pack('<IHBH', 0, 1, 0xe7, 8000) + COLLATION + bytes([len(name)]) + name.encode('utf-16-le')
        for row in rows:
            result += b'\xd1' + b''.join(nvarchar(value) for value in row)
        return result + done(len(rows))


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Session).serve_forever()
