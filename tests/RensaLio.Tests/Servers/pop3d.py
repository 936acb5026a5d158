#!/usr/bin/env python3
"""POP3 server (Debian's dovecot-pop3d) on 127.0.0.1 for the quabeRia tests and runs by hand. Run as root.
usage: pop3d.py FOLDER PORT USER:PASSWORD ...
The mailbox of each USER is the Maildir FOLDER/USER (handed to the user "nobody");
dovecot's own settings, state and log go to FOLDER/.dovecot."""
import os, pwd, sys

folder, port = os.path.abspath(sys.argv[1]), int(sys.argv[2])
home = os.path.join(folder, ".dovecot")
os.makedirs(os.path.join(home, "run"), exist_ok=True)
os.chmod(folder, 0o755)  # "nobody" passes through to the mailboxes
nobody = pwd.getpwnam("nobody")
with open(os.path.join(home, "passwd"), "w") as passwd:
    for user in sys.argv[3:]:
        name, password = user.split(":", 1)
        passwd.write(name + ":{PLAIN}" + password + "\n")
        for sub in ("new", "cur", "tmp"):
            os.makedirs(os.path.join(folder, name, sub), exist_ok=True)
        for top, dirs, files in os.walk(os.path.join(folder, name)):
            for path in [top] + [os.path.join(top, f) for f in files]:
                os.chown(path, nobody.pw_uid, nobody.pw_gid)
with open(os.path.join(home, "dovecot.conf"), "w") as conf:
    conf.write(f"""base_dir = {home}/run
state_dir = {home}/run
log_path = {home}/dovecot.log
protocols = pop3
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
passdb {{
  driver = passwd-file
  args = {home}/passwd
}}
userdb {{
  driver = static
  args = uid={nobody.pw_uid} gid={nobody.pw_gid} home={folder}/%u
}}
mail_location = maildir:{folder}/%u
service pop3-login {{
  inet_listener pop3 {{
    port = {port}
  }}
  inet_listener pop3s {{
    port = 0
  }}
}}
""")
os.execvp("dovecot", ["dovecot", "-F", "-c", os.path.join(home, "dovecot.conf")])
