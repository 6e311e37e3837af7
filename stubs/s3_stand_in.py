#!/usr/bin/env python3
"""S3 stand-in: runs a command against moto's S3 server on loopback, not against Amazon S3.

Usage: python3 stubs/s3_stand_in.py COMMAND [ARG ...]
Starts moto's server on a free loopback port, waits until it answers, creates the bucket that the
example and the tests use, runs COMMAND with http_proxy pointing at the server (requests keep S3's
own host names, which moto reads as virtual-hosted buckets), stops the server and exits with
COMMAND's status.
"""
import os
import socket
import subprocess
import sys
import time
import urllib.error
import urllib.request

BUCKET = "lorrevia-example"

with socket.socket() as s:
    s.bind(("127.0.0.1", 0))
    port = s.getsockname()[1]
proxy = f"http://127.0.0.1:{port}"
server = subprocess.Popen([sys.executable, "-m", "moto.server", "-H", "127.0.0.1", "-p", str(port)],
                          stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
try:
    opener = urllib.request.build_opener(urllib.request.ProxyHandler({"http": proxy}))
    for _ in range(100):
        try:
            opener.open(f"http://{BUCKET}.s3.amazonaws.com/", timeout=1)
        except urllib.error.HTTPError:
            break  # moto answers: the bucket does not exist yet
        except OSError:
            time.sleep(0.2)
    opener.open(urllib.request.Request(f"http://{BUCKET}.s3.amazonaws.com/", method="PUT"))
    env = dict(os.environ, http_proxy=proxy)
    env.pop("no_proxy", None)
    env.pop("NO_PROXY", None)
    status = subprocess.call(sys.argv[1:], env=env)
finally:
    server.terminate()
    server.wait()
sys.exit(status)
