/*
 * Splits a "path?key=value&..." message into path and arguments, with values URL-unescaped. For
 * "close?id=3&x=a%20b", path is "close", id maps to "3" and x to "a b".
 */
using UnityEngine;
using System.Collections.Generic;
 
public struct UniWebViewMessage {
  public UniWebViewMessage(string rawMessage) {
    this.path = rawMessage;
    this.args = new Dictionary<string,string>();
 
    // Check for querystring style arguments and parse them
    if (rawMessage.Contains("?")) {
        var split = rawMessage.Split("?"[0]);
        this.path = split[0];
        if (split.Length > 1) {
            var args = split[1].Split("&"[0]);
            foreach (var arg in args) {
                var pair = arg.Split("="[0]);
                // Parts without "=" are skipped, a repeated key keeps its last value, and text
                // after a second "=" or "?" is dropped.
                if (pair.Length > 1) {
                    this.args[ pair[0] ] = WWW.UnEscapeURL( pair[1] );
                }
            }
        }
    }
  }

  public string path { get; private set; }
  public Dictionary<string, string> args { get; private set; }
}
