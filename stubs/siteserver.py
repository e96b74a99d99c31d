#!/usr/bin/env python3
"""Stand-in web for DownVideo: the sites of the site table can't be had here, so this small
server answers for them from stubs/sites/<host>/<path>. The program reaches it as its HTTP proxy
(Mono's WebRequest honours http_proxy), so the program itself is unchanged.

    python3 stubs/siteserver.py 8089

GET, HEAD and POST, for any host. A query is kept in the file name as %3F and the query, with
/ \\ : * ? " < > | percent-encoded; a folder answers with its index.html; anything else is 404.
https (CONNECT) is answered with TLS, with a certificate for the requested host signed by a
certificate authority that this server makes with the openssl command at its first start, in
stubs/.ca (ignored by git). Mono trusts it for the current user after:

    cert-sync --user stubs/.ca/ca.pem
"""
import os
import re
import ssl
import subprocess
import sys
import threading
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
SITES = os.path.join(HERE, 'sites')
CA = os.path.join(HERE, '.ca')
TYPES = {'.flv': 'video/x-flv', '.mp4': 'video/mp4', '.xml': 'text/xml', '.php': 'text/xml'}
lock = threading.Lock()


def openssl(*args):
    subprocess.run(('openssl',) + args, check=True, capture_output=True)


def make_ca():
    os.makedirs(CA, exist_ok=True)
    if not os.path.exists(os.path.join(CA, 'ca.pem')):
        openssl('req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '3650',
                # Its own name, so that a trust store holding an earlier one tells them apart.
                '-subj', '/CN=DownVideo stand-in web CA %s' % os.urandom(4).hex(),
                '-keyout', os.path.join(CA, 'ca.key'), '-out', os.path.join(CA, 'ca.pem'))
        openssl('genrsa', '-out', os.path.join(CA, 'host.key'), '2048')


def host_context(host):
    """A TLS context with a certificate for host, signed by the stand-in CA."""
    cert = os.path.join(CA, host + '.pem')
    with lock:
        if not os.path.exists(cert):
            ext = os.path.join(CA, host + '.ext')
            with open(ext, 'w') as f:
                f.write('subjectAltName=DNS:%s\nextendedKeyUsage=serverAuth\n' % host)
            csr = os.path.join(CA, host + '.csr')
            openssl('req', '-new', '-key', os.path.join(CA, 'host.key'), '-subj', '/CN=' + host, '-out', csr)
            openssl('x509', '-req', '-in', csr, '-CA', os.path.join(CA, 'ca.pem'),
                    '-CAkey', os.path.join(CA, 'ca.key'), '-CAcreateserial', '-days', '825',
                    '-extfile', ext, '-out', cert)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert, os.path.join(CA, 'host.key'))
    return context


def file_for(host, parts):
    """The file under stubs/sites that answers host and the split address (path and query)."""
    name = parts.path.lstrip('/')
    if parts.query:
        name += '%3F' + re.sub(r'[/\\:*?"<>|]', lambda m: '%%%02X' % ord(m.group()), parts.query)
    path = os.path.join(SITES, host, name)
    if os.path.isdir(path):
        path = os.path.join(path, 'index.html')
    return path


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'
    tls_host = None

    def answer(self, head_only=False):
        length = int(self.headers.get('Content-Length') or 0)
        if length:
            self.rfile.read(length)
        parts = urllib.parse.urlsplit(self.path)
        host = parts.hostname or self.tls_host or (self.headers.get('Host') or '').split(':')[0]
        path = file_for(host, parts)
        if not os.path.isfile(path):
            self.send_response(404)
            self.send_header('Content-Length', '0')
            self.end_headers()
            return
        with open(path, 'rb') as f:
            body = f.read()
        self.send_response(200)
        self.send_header('Content-Type', TYPES.get(os.path.splitext(parts.path)[1], 'text/html'))
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        if not head_only:
            self.wfile.write(body)

    def do_GET(self):
        self.answer()

    def do_POST(self):
        self.answer()

    def do_HEAD(self):
        self.answer(head_only=True)

    def do_CONNECT(self):
        host = self.path.split(':')[0]
        context = host_context(host)
        self.send_response(200, 'Connection established')
        self.end_headers()
        self.wfile.flush()
        try:
            tls = context.wrap_socket(self.connection, server_side=True)
        except (ssl.SSLError, OSError) as e:
            self.log_message('TLS with %s failed: %s', host, e)
            self.close_connection = True
            return
        handler = type('TlsHandler', (Handler,), {'tls_host': host})
        handler(tls, self.client_address, self.server)
        self.close_connection = True


def main():
    port = int(sys.argv[1])
    make_ca()
    server = ThreadingHTTPServer(('127.0.0.1', port), Handler)
    print('stand-in web on 127.0.0.1:%d, serving %s' % (port, SITES), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
