/*
 * Declares a delegate type that takes one new message string.
 */
using System;

internal delegate void AddMessage(String sNewMessage);
