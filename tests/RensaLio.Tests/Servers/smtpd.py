#!/usr/bin/env python3
"""SMTP server (Debian's python3-aiosmtpd) on 127.0.0.1 for the quabeRia tests and runs by hand.
usage: smtpd.py MAILDIR PORT [USER:PASSWORD]
Every mail is delivered into the Maildir MAILDIR. With USER:PASSWORD, AUTH LOGIN is offered without TLS."""
import sys, threading
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

maildir, port = sys.argv[1], int(sys.argv[2])
login = sys.argv[3].encode().split(b":", 1) if len(sys.argv) > 3 else None

def authenticator(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=[auth_data.login, auth_data.password] == login, handled=False)

controller = Controller(Mailbox(maildir), hostname="127.0.0.1", port=port,
                        authenticator=authenticator if login else None, auth_require_tls=False)
controller.start()
threading.Event().wait()
