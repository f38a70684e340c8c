# Stands in for Google's toolbar spell service, to which src/Spellify.cs forwards the browser's
# <spellrequest>: it checks the request's <text> with aspell and answers with a <spellresult>.
import subprocess
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse
from xml.etree import ElementTree
from xml.sax.saxutils import escape


class Spell(BaseHTTPRequestHandler):
	def do_POST(self):
		lang = parse_qs(urlparse(self.path).query).get('lang', [''])[0]
		text = ElementTree.fromstring(self.rfile.read(int(self.headers['Content-Length']))).findtext('text') or ''
		aspell = subprocess.run(['aspell', '-a', '--encoding=utf-8', '--lang=' + lang], input='^' + text.translate({10: 32, 13: 32}) + '\n', capture_output=True, encoding='utf-8')
		found = ''
		for line in aspell.stdout.splitlines():
			if line.startswith(('&', '#')):
				head, _, suggestions = line.partition(': ')
				fields = head.split()
				found += '<c o="%d" l="%d" s="1">%s</c>' % (int(fields[-1]) - 1, len(fields[1]), escape(suggestions.replace(', ', '\t')))
		answer = '<?xml version="1.0" encoding="UTF-8"?><spellresult error="%d" clipped="0" charschecked="%d">%s</spellresult>' % (aspell.returncode != 0, len(text), found)
		self.send_response(200)
		self.send_header('Content-Type', 'text/xml')
		self.end_headers()
		self.wfile.write(answer.encode('utf-8'))


HTTPServer(('127.0.0.1', 8081), Spell).serve_forever()
