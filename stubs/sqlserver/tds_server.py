#!/usr/bin/env python3
"""Stand-in for a branch's SQL Server (see README, "Stand-ins").

A small TDS 7.4 endpoint that System.Data.SqlClient logs in to (any login is taken). It runs each query, a plain
batch or an sp_executesql call with its parameters, on one SQLite database in memory seeded from a SQL script, and
answers with the rows in typed columns, or with an ERROR token that the client raises as a SqlException.
T-SQL's "SELECT TOP n", which SQLite lacks, becomes a "LIMIT n" at the end of that same SELECT.
"""
import argparse
import re
import socketserver
import sqlite3
import struct
import threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General, case-insensitive
PACKET_SIZE = 4096
SP_EXECUTESQL = 10

database = sqlite3.connect(":memory:", check_same_thread=False)
database_lock = threading.Lock()


def ucs2(text):
    return text.encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text)]) + ucs2(text)


def us_varchar(text):
    return struct.pack("<H", len(text)) + ucs2(text)


def done(token, status, count=0):
    return bytes([token]) + struct.pack("<HHQ", status, 0xC1, count)


def error(message, number=50000):
    body = struct.pack("<iBB", number, 1, 16) + us_varchar(message) + b_varchar("stub") + b_varchar("") + struct.pack("<i", 1)
    return b"\xAA" + struct.pack("<H", len(body)) + body


def env_change(kind, new, old):
    body = bytes([kind]) + new + old
    return b"\xE3" + struct.pack("<H", len(body)) + body


def login_reply():
    ack = b"\x01" + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar("Microsoft SQL Server") + bytes([16, 0, 0, 0])
    return (env_change(1, b_varchar("master"), b_varchar("master"))
            + env_change(7, bytes([len(COLLATION)]) + COLLATION, b"\x00")
            + b"\xAD" + struct.pack("<H", len(ack)) + ack
            + done(0xFD, 0))


def prelogin_reply():
    options = [(0x00, bytes([16, 0, 0, 0, 0, 0])), (0x01, b"\x02"), (0x02, b"\x00"), (0x04, b"\x00")]
    offset = len(options) * 5 + 1
    head, data = b"", b""
    for token, value in options:
        head += struct.pack(">BHH", token, offset + len(data), len(value))
        data += value
    return head + b"\xFF" + data


def rewrite_top(sql):
    """Moves each "SELECT TOP n" to a "LIMIT n" at the end of that SELECT: the ')' closing its level, or the end."""
    for match in reversed(list(re.finditer(r"\bSELECT\s+TOP\s+(\d+)\s", sql, re.I))):
        depth, end, quote = 0, len(sql), None
        for i in range(match.end(), len(sql)):
            c = sql[i]
            if quote:
                quote = None if c == quote else quote
            elif c in "'\"[":
                quote = "]" if c == "[" else c
            elif c == "(":
                depth += 1
            elif c == ")":
                depth -= 1
                if depth < 0:
                    end = i
                    break
        sql = sql[:match.start()] + "SELECT " + sql[match.end():end] + " LIMIT " + match.group(1) + " " + sql[end:]
    return sql


def column_type(values):
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return "int"
    if present and all(isinstance(v, (int, float)) for v in present):
        return "float"
    if present and all(isinstance(v, bytes) for v in present):
        return "binary"
    if any(len(str(v)) > 4000 for v in present):
        return "max"
    return "text"


def type_info(kind):
    return {"int": b"\x26\x08", "float": b"\x6D\x08", "binary": b"\xA5" + struct.pack("<H", 8000),
            "max": b"\xE7\xFF\xFF" + COLLATION, "text": b"\xE7" + struct.pack("<H", 8000) + COLLATION}[kind]


def value_bytes(kind, value):
    if kind == "int":
        return b"\x00" if value is None else b"\x08" + struct.pack("<q", value)
    if kind == "float":
        return b"\x00" if value is None else b"\x08" + struct.pack("<d", float(value))
    if kind == "max":
        if value is None:
            return b"\xFF" * 8
        data = ucs2(str(value))
        return struct.pack("<QI", len(data), len(data)) + data + struct.pack("<I", 0)
    if value is None:
        return b"\xFF\xFF"
    data = value if kind == "binary" else ucs2(str(value))
    return struct.pack("<H", len(data)) + data


def run_query(sql, parameters, rpc):
    """Runs one statement on SQLite; answers with its result tokens."""
    try:
        with database_lock:
            cursor = database.execute(rewrite_top(sql), parameters)
            rows = cursor.fetchall()
            names = [d[0] for d in cursor.description] if cursor.description else []
            count = len(rows) if names else max(cursor.rowcount, 0)
            database.commit()
    except sqlite3.Error as e:
        return error(str(e)) + done(0xFD, 0x02)
    out = b""
    if names:
        kinds = [column_type([row[i] for row in rows]) for i in range(len(names))]
        out += b"\x81" + struct.pack("<H", len(names))
        for name, kind in zip(names, kinds):
            out += struct.pack("<IH", 0, 0x09) + type_info(kind) + b_varchar(name)
        for row in rows:
            out += b"\xD1" + b"".join(value_bytes(kind, value) for kind, value in zip(kinds, row))
    if rpc:
        return out + done(0xFF, 0x10, count) + b"\x79" + struct.pack("<i", 0) + done(0xFE, 0)
    return out + done(0xFD, 0x10, count)


class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def skip_all_headers(self):
        self.take(self.unpack("<I") - 4)


def read_value(reader):
    """Reads one RPC parameter's TYPE_INFO and value; NVARCHAR (short or PLP) and NTEXT, as SqlClient sends strings."""
    kind = reader.unpack("<B")
    if kind == 0xE7:
        size = reader.unpack("<H")
        reader.take(5)
        if size != 0xFFFF:
            length = reader.unpack("<H")
            return None if length == 0xFFFF else reader.take(length).decode("utf-16-le")
        total = reader.unpack("<Q")
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        data = b""
        while True:
            chunk = reader.unpack("<I")
            if chunk == 0:
                return data.decode("utf-16-le")
            data += reader.take(chunk)
    if kind == 0x63:
        reader.take(4 + 5)
        length = reader.unpack("<i")
        return None if length < 0 else reader.take(length).decode("utf-16-le")
    raise ValueError("parameter type 0x%02X is not taken" % kind)


def rpc_request(payload):
    reader = Reader(payload)
    reader.skip_all_headers()
    name_length = reader.unpack("<H")
    if name_length != 0xFFFF or reader.unpack("<H") != SP_EXECUTESQL:
        return error("only sp_executesql is taken") + done(0xFD, 0x02)
    reader.take(2)
    values = []
    while reader.pos < len(payload):
        name = reader.take(reader.unpack("<B") * 2).decode("utf-16-le")
        reader.take(1)
        values.append((name, read_value(reader)))
    parameters = {name.lstrip("@"): value for name, value in values[2:]}
    return run_query(values[0][1], parameters, True)


class Handler(socketserver.BaseRequestHandler):
    def receive(self, n):
        data = b""
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                raise ConnectionError
            data += chunk
        return data

    def message(self):
        payload = b""
        while True:
            kind, status, length = struct.unpack(">BBH", self.receive(8)[:4])
            payload += self.receive(length - 8)
            if status & 0x01:
                return kind, payload

    def send(self, payload):
        size = PACKET_SIZE - 8
        parts = [payload[i:i + size] for i in range(0, len(payload), size)] or [b""]
        for number, part in enumerate(parts):
            last = number == len(parts) - 1
            self.request.sendall(struct.pack(">BBHHBB", 0x04, 1 if last else 0, len(part) + 8, 0, (number + 1) % 256, 0) + part)

    def handle(self):
        try:
            while True:
                kind, payload = self.message()
                if kind == 0x12:
                    self.send(prelogin_reply())
                elif kind == 0x10:
                    self.send(login_reply())
                elif kind == 0x01:
                    reader = Reader(payload)
                    reader.skip_all_headers()
                    self.send(run_query(payload[reader.pos:].decode("utf-16-le"), {}, False))
                elif kind == 0x03:
                    self.send(rpc_request(payload))
                elif kind == 0x06:
                    self.send(done(0xFD, 0x20))
                else:
                    self.send(error("message type 0x%02X is not taken" % kind) + done(0xFD, 0x02))
        except (ConnectionError, OSError):
            pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    parser = argparse.ArgumentParser(description=__doc__)
    parser.add_argument("--port", type=int, default=14330)
    parser.add_argument("--seed", required=True, help="SQL script run once at start")
    args = parser.parse_args()
    with open(args.seed, encoding="utf-8") as seed:
        database.executescript(seed.read())
    with Server(("127.0.0.1", args.port), Handler) as server:
        server.serve_forever()


if __name__ == "__main__":
    main()
