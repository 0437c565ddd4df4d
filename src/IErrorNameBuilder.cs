/*
 * Builds one error name string from a caption and a sequence of stack lines.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

interface IErrorNameBuilder
{
    string Build(string caption, IEnumerable<string> stack);
}
