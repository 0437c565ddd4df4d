/*
 * Kinds of news item: plain text, event or pack.
 */
using Common.Models;
using HaxeFactory;

public enum NewsType {
	Text,
	Event,
	Pack,
}
