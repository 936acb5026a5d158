#!/usr/bin/env python3
"""FTP server (Debian's python3-pyftpdlib) on 127.0.0.1 for the quabeRia tests and runs by hand.
usage: ftpd.py FOLDER PORT [USER:PASSWORD ...] [anonymous]
Each USER may read and write FOLDER; "anonymous" may read it."""
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

folder, port = sys.argv[1], int(sys.argv[2])
authorizer = DummyAuthorizer()
for user in sys.argv[3:]:
    if user == "anonymous":
        authorizer.add_anonymous(folder)
    else:
        name, password = user.split(":", 1)
        authorizer.add_user(name, password, folder, perm="elradfmwMT")
handler = FTPHandler
handler.authorizer = authorizer
handler.permit_foreign_addresses = True  # active mode: the client's PORT names its host's address
FTPServer(("127.0.0.1", port), handler).serve_forever()
