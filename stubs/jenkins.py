#!/usr/bin/env python3
# Plain stand-in for the Jenkins server: listens on 127.0.0.1 at the port given (8080 if none) and answers
# every GET, also as an HTTP proxy, with the jobs file named on its command line, read afresh each time.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Jobs(BaseHTTPRequestHandler):
	def do_GET(self):
		with open(sys.argv[1], 'rb') as jobs:
			body = jobs.read()
		self.send_response(200)
		self.send_header('Content-Type', 'application/json')
		self.send_header('Content-Length', str(len(body)))
		self.end_headers()
		self.wfile.write(body)


HTTPServer(('127.0.0.1', int(sys.argv[2]) if len(sys.argv) > 2 else 8080), Jobs).serve_forever()
