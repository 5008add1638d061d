#!/usr/bin/env python3
# Stand-in for the message exchange service, which can't be had here.
# GET /message/<conversation id> answers the stored answer document <id>.xml from the folder
# given at start; an id with no answer there yet gets a document that is still in process:
# its conversationid and an empty stp_log.
# Usage: python3 stubs/messagexchange.py ANSWER_FOLDER [PORT]
import http.server, os, sys, urllib.parse
from xml.sax.saxutils import escape

folder = sys.argv[1]
port = int(sys.argv[2]) if len(sys.argv) > 2 else 8085


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if not self.path.startswith("/message/"):
            self.send_error(404)
            return
        conversation_id = urllib.parse.unquote(self.path[len("/message/"):])
        path = os.path.join(folder, os.path.basename(conversation_id) + ".xml")
        if os.path.isfile(path):
            with open(path, "rb") as f:
                body = f.read()
        else:
            body = ("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<response>\n  <conversationid>%s</conversationid>\n"
                    "  <stp_log></stp_log>\n</response>\n" % escape(conversation_id)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
