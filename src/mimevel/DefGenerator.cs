/*
 * Holds a tree of definitions, optionally rewritten by named patches, and turns nodes that carry a
 * metatype into instances of classes from mimevel.modules.events. The constructor pulls the
 * "_patches" section out of defs, applies the patches picked by groups through setGroup, and only
 * then runs parseClasses over defs. Each applied patch is paired with a backward patch, which
 * getBackwardPatch captures before the forward patch changes defs, and which is kept in
 * patchesToOriginal so that patchBack can restore the earlier state. searchProperty and list_defs
 * read the resulting tree by dotted path.
 */
using System;
using haxe.lang;
namespace mimevel
{
	/// <summary>
	/// Fields and methods are also reachable through the runtime's reflective accessors at the end
	/// of the class, keyed by field-name hash.
	/// </summary>
	public class DefGenerator : haxe.lang.HxObject
	{
		/// <summary>
		/// Builds an instance without running the setup below, so defs, patchSources and
		/// patchesToOriginal stay null.
		/// </summary>
		public DefGenerator(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public DefGenerator(object defs, object groups)
		{
			unchecked
			{
				// Created before any patching because patchForward pushes one backward patch here
				// for each patch it applies.
				this.patchesToOriginal = new global::haxe.root.List<object>();
				this.defs = defs;
				// Without a "_patches" section the constructor stops here. No patches are applied
				// and only parseClasses runs before returning.
				this.patchSources = global::haxe.lang.Runtime.getField(this.defs, "_patches", 1073019575, false);
				if (this.patchSources == default(object))
				{
					this.parseClasses(this.defs);
					return;
				}
				
				// Removing the section before parseClasses keeps the patch sources out of the
				// walk, and out of what searchProperty and list_defs can reach; patchSources still
				// holds them.
				global::haxe.root.Reflect.deleteField(this.defs, "_patches");
				// Patches go in before parseClasses so that instances are built from the patched
				// values; setGroup does not rerun parseClasses later.
				this.setGroup(groups);
				this.parseClasses(this.defs);
			}
		}
		
		
		/// <summary>
		/// Root of the definition tree; patches change it in place and parseClasses replaces nodes
		/// inside it.
		/// </summary>
		public object defs;
		
		public object classes;
		
		/// <summary>
		/// Walks node depth first, arrays by index and everything else by its reflected field
		/// names, and replaces each element or field whose metatype is non-null with the result of
		/// setInstance, then descends into that result. Int, Float and Bool values and strings are
		/// left alone; every other kind, including nested arrays and anonymous objects, is walked.
		/// For example, in [1, "a", [obj]] the number and the string are skipped and the inner
		/// array is walked, where obj is replaced if it carries a metatype.
		/// </summary>
		public virtual void parseClasses(object node)
		{
			unchecked
			{
				if (node is global::haxe.root.Array)
				{
					global::haxe.root.Array nodeArray = ((global::haxe.root.Array) (node) );
					// The length is read once; the loop only overwrites existing slots, so it
					// stays correct.
					int nodeLength = ((int) (global::haxe.lang.Runtime.getField_f(nodeArray, "length", 520590566, true)) );
					int i = 0;
					while (((i < nodeLength)))
					{
						int i1 = i++;
						object obj = nodeArray[i1];
						string metatype = global::_MetaType.MetaType_Impl_.Get(obj);
						object inst = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						if (metatype != null)
						{
							inst = this.setInstance(obj);
							// The replacement is written back before the walk continues inside it,
							// so metatyped values nested in it are converted too.
							nodeArray[i1] = inst;
							this.parseClasses(inst);
						}
						else
						{
							global::haxe.root.ValueType valueType = global::haxe.root.Type.@typeof(obj);
							// Type.typeof index 1 to 3 means Int, Float or Bool, and 6 means a
							// class instance whose class is in params[0].
							switch (valueType.index)
							{
								case 1:
								case 2:
								case 3:
								{
									break;
								}
								
								
								case 6:
								{
									// Strings are class instances as well, so they are singled out
									// here and not walked.
									if (global::haxe.lang.Runtime.refEq(((global::System.Type) (valueType.@params[0]) ), typeof(string)))
									{
										break;
									}
									
									this.parseClasses(obj);
									
									break;
								}
								
								
								// Covers anonymous objects (index 4) and any other kind not
								// matched above.
								default:
								{
									this.parseClasses(obj);
									
									break;
								}
								
							}
							
						}
						
					}
					
				}
				else
				{
					// Mirrors the array branch, reading and writing through Reflect by field name
					// instead of by index.
					global::haxe.root.Array<object> keys = global::haxe.root.Reflect.fields(node);
					int keyIndex = 0;
					while (((keyIndex < keys.@length)))
					{
						string k = global::haxe.lang.Runtime.toString(keys[keyIndex]);
						keyIndex++;
						object obj1 = global::haxe.root.Reflect.field(node, k);
						string metatype1 = global::_MetaType.MetaType_Impl_.Get(obj1);
						object inst1 = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						if (metatype1 != null)
						{
							inst1 = this.setInstance(obj1);
							// Written back under the same key so the tree holds the instance from
							// now on.
							global::haxe.root.Reflect.setField(node, k, inst1);
							this.parseClasses(inst1);
						}
						else
						{
							global::haxe.root.ValueType valueType1 = global::haxe.root.Type.@typeof(obj1);
							switch (valueType1.index)
							{
								case 1:
								case 2:
								case 3:
								{
									break;
								}
								
								
								case 6:
								{
									if (global::haxe.lang.Runtime.refEq(((global::System.Type) (valueType1.@params[0]) ), typeof(string)))
									{
										break;
									}
									
									this.parseClasses(obj1);
									
									break;
								}
								
								
								default:
								{
									this.parseClasses(obj1);
									
									break;
								}
								
							}
							
						}
						
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Resolves "mimevel.modules.events." plus the metatype, and returns the input unchanged if
		/// no such class exists. Otherwise it creates an instance with no arguments and assigns it
		/// every field except "$metaType".
		/// </summary>
		public virtual object setInstance(object dynamicObject)
		{
			unchecked
			{
				global::System.Type cl = global::haxe.root.Type.resolveClass(haxe.lang.Runtime.concat("mimevel.modules.events.", global::_MetaType.MetaType_Impl_.Get(dynamicObject)));
				if (global::haxe.lang.Runtime.typeEq(cl, default(global::System.Type)))
				{
					return dynamicObject;
				}
				
				object inst = global::haxe.root.Type.createInstance<object>(cl, new global::haxe.root.Array<object>(new object[]{}));
				int fieldIndex = 0;
				global::haxe.root.Array<object> fieldNames = global::haxe.root.Reflect.fields(dynamicObject);
				while (((fieldIndex < fieldNames.length)))
				{
					string f = global::haxe.lang.Runtime.toString(fieldNames[fieldIndex]);
					fieldIndex++;
					if (string.Equals(f, "$metaType"))
					{
						continue;
					}
					
					global::haxe.root.Reflect.setField(inst, f, global::haxe.root.Reflect.field(dynamicObject, f));
				}
				
				return inst;
			}
		}
		
		
		/// <summary>
		/// The removed "_patches" section, used as a map from patch name to patch object by
		/// patchForward; null when defs had no such section.
		/// </summary>
		public object patchSources;
		
		/// <summary>
		/// Undoes every applied patch before applying the ones named in groups, so each backward
		/// patch is captured from the unpatched tree and a previous group leaves no trace. Passing
		/// null only restores the original values.
		/// </summary>
		public virtual void setGroup(object groups)
		{
			unchecked
			{
				this.patchBack();
				this.patchForward(groups);
			}
		}
		
		
		/// <summary>
		/// Stack of backward patches: List.push adds at the front and pop takes from the front, so
		/// the newest patch is undone first.
		/// </summary>
		public global::haxe.root.List patchesToOriginal;
		
		public virtual void patchBack()
		{
			unchecked
			{
				// Reverse order matters when two patches touch one field: the later patch's
				// backward copy holds the earlier patch's value, so undoing oldest first would
				// leave that value behind.
				while ((( global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(this.patchesToOriginal, "length", 520590566, true)) ), ((int) (0) )) > 0 )))
				{
					object patch = global::haxe.lang.Runtime.callField(this.patchesToOriginal, "pop", 5594513, default(global::haxe.root.Array));
					this.applyPatch(this.defs, patch);
				}
				
			}
		}
		
		
		/// <summary>
		/// Applies, in the order of the group map's keys, the patch named by each value, skipping
		/// names that patchSources lacks. Does nothing when there are no patch sources or groups is
		/// null.
		/// </summary>
		public virtual void patchForward(object groups)
		{
			unchecked
			{
				if (this.patchSources == default(object))
				{
					return;
				}
				
				if (groups == default(object))
				{
					return;
				}
				
				int keyIndex = 0;
				global::haxe.root.Array<object> groupKeys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(groups);
				while (((keyIndex < groupKeys.@length)))
				{
					string k = global::haxe.lang.Runtime.toString(groupKeys[keyIndex]);
					keyIndex++;
					string patchName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(groups, k));
					if (!(global::haxe.root.Reflect.hasField(this.patchSources, patchName)))
					{
						continue;
					}
					
					object sourcePatch = global::haxe.root.Reflect.field(this.patchSources, patchName);
					// Taken before applyPatch because it reads the values the patch is about to
					// overwrite.
					object backwardPatch = this.getBackwardPatch(this.defs, sourcePatch);
					global::haxe.lang.Runtime.callField(this.patchesToOriginal, "push", 1247875546, new global::haxe.root.Array<object>(new object[]{backwardPatch}));
					this.applyPatch(this.defs, sourcePatch);
				}
				
			}
		}
		
		
		/// <summary>
		/// Builds the patch that undoes applying patch to object. Example: for object { hp: 10,
		/// tag: "a" } and patch { hp: 20, dmg: 5 } the result is { hp: 10, dmg: null }, and
		/// applyPatch with it sets hp back to 10 and deletes dmg.
		/// </summary>
		public virtual object getBackwardPatch(object @object, object patch)
		{
			unchecked
			{
				object backwardPatch = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				int fieldIndex = 0;
				global::haxe.root.Array<object> fieldNames = global::haxe.root.Reflect.fields(patch);
				while (((fieldIndex < fieldNames.@length)))
				{
					string field = global::haxe.lang.Runtime.toString(fieldNames[fieldIndex]);
					fieldIndex++;
					if (global::haxe.root.Reflect.hasField(@object, field))
					{
						object field1 = global::haxe.root.Reflect.field(@object, field);
						global::haxe.root.ValueType valueType = global::haxe.root.Type.@typeof(field1);
						switch (valueType.index)
						{
							case 1:
							case 2:
							case 3:
							{
								global::haxe.root.Reflect.setField(backwardPatch, field, field1);
								
								break;
							}
							
							
							case 4:
							{
								// applyPatch merges nested objects rather than replacing them, so
								// their backward patch is built field by field in the same way.
								global::haxe.root.Reflect.setField(backwardPatch, field, this.getBackwardPatch(field1, global::haxe.root.Reflect.field(patch, field)));
								
								break;
							}
							
							
							case 6:
							{
								if (global::haxe.lang.Runtime.refEq(((global::System.Type) (valueType.@params[0]) ), typeof(string)))
								{
									global::haxe.root.Reflect.setField(backwardPatch, field, field1);
								}
								else
								{
									// Non-string class instances such as arrays go through
									// CopyObject.copyObject, matching what applyPatch does in the
									// forward direction.
									global::haxe.root.Reflect.setField(backwardPatch, field, global::CopyObject.copyObject<object>(field1));
								}
								
								
								break;
							}
							
							
							default:
							{
								// A field that exists but holds null, a function or an enum value
								// lands here and stops with an error.
								throw haxe.lang.HaxeException.wrap(new global::haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Unable to get backward patch of ", global::haxe.root.Std.@string(global::haxe.root.Type.@typeof(field1))), "!"), default(string)));
							}
							
						}
						
					}
					else
					{
						// A null entry makes applyPatch delete the field, which removes what the
						// patch added.
						global::haxe.root.Reflect.setField(backwardPatch, field, default(object));
					}
					
				}
				
				return backwardPatch;
			}
		}
		
		
		/// <summary>
		/// Writes each field of patch into object in place: a null value deletes the field, a
		/// nested anonymous object is merged recursively, and any other value overwrites.
		/// Functions, enum values and other kinds throw, and fields handled before that point stay
		/// written.
		/// </summary>
		public virtual void applyPatch(object @object, object patch)
		{
			unchecked
			{
				int fieldIndex = 0;
				global::haxe.root.Array<object> fieldNames = global::haxe.root.Reflect.fields(patch);
				while (((fieldIndex < fieldNames.@length)))
				{
					string field = global::haxe.lang.Runtime.toString(fieldNames[fieldIndex]);
					fieldIndex++;
					object field1 = global::haxe.root.Reflect.field(patch, field);
					global::haxe.root.ValueType valueType = global::haxe.root.Type.@typeof(field1);
					switch (valueType.index)
					{
						case 0:
						{
							global::haxe.root.Reflect.deleteField(@object, field);
							
							break;
						}
						
						
						case 1:
						case 2:
						case 3:
						{
							global::haxe.root.Reflect.setField(@object, field, field1);
							
							break;
						}
						
						
						case 4:
						{
							// The target field must already hold an object to merge into; the
							// patch object itself is never stored.
							this.applyPatch(global::haxe.root.Reflect.field(@object, field), field1);
							
							break;
						}
						
						
						case 6:
						{
							if (global::haxe.lang.Runtime.refEq(((global::System.Type) (valueType.@params[0]) ), typeof(string)))
							{
								global::haxe.root.Reflect.setField(@object, field, field1);
							}
							else
							{
								global::haxe.root.Reflect.setField(@object, field, global::CopyObject.copyObject<object>(field1));
							}
							
							
							break;
						}
						
						
						default:
						{
							throw haxe.lang.HaxeException.wrap(new global::haxe.root.Error(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Unable to patch value of type ", global::haxe.root.Std.@string(global::haxe.root.Type.@typeof(field1))), "!"), default(string)));
						}
						
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Follows parts from defs one step at a time and returns the value reached, or null if any
		/// step fails; an empty parts returns defs. parts is consumed by shift, so it is empty
		/// afterwards when the walk reaches its end. Example: ["items", "2"] reads defs.items and
		/// then index 2; on a three-element array, "5" or "x" gives null.
		/// </summary>
		public virtual object searchProperty(global::haxe.root.Array<object> parts)
		{
			unchecked
			{
				object obj = this.defs;
				while (( global::haxe.lang.Runtime.compare(((int) (parts.length) ), ((int) (0) )) > 0 ))
				{
					string part = global::haxe.lang.Runtime.toString(parts.shift().toDynamic());
					if (obj is global::haxe.root.Array)
					{
						global::haxe.root.Array obj1 = ((global::haxe.root.Array) (obj) );
						global::haxe.lang.Null<int> index = global::haxe.root.Std.parseInt(part);
						// Only integers from 0 to length - 1 pass; text that Std.parseInt can't
						// read has no value and fails.
						if (( ( ! (index.hasValue) || (index.value < 0) ) || ( global::haxe.lang.Runtime.compare(((int) (index.toDynamic()) ), ((int) (global::haxe.lang.Runtime.getField_f(obj1, "length", 520590566, true)) )) >= 0 ) ))
						{
							return default(object);
						}
						else
						{
							obj = obj1[index.value];
						}
						
					}
					else
					{
						obj = global::haxe.root.Reflect.field(obj, part);
					}
					
					// A null midway ends the walk so that no later part is looked up on null.
					if (global::haxe.lang.Runtime.refEq(obj, default(object)))
					{
						return default(object);
					}
					
				}
				
				return obj;
			}
		}
		
		
		/// <summary>
		/// Splits a dotted prefix such as "a.b" into parts for searchProperty and returns the field
		/// names of the node found there, or null when the path leads nowhere.
		/// </summary>
		public virtual global::haxe.root.Array<object> list_defs(string prefix)
		{
			unchecked
			{
				object node = this.searchProperty(global::haxe.lang.StringExt.split(prefix, "."));
				if (global::haxe.lang.Runtime.refEq(node, default(object)))
				{
					return default(global::haxe.root.Array<object>);
				}
				
				return global::haxe.root.Reflect.fields(node);
			}
		}
		
		
		/// <summary>
		/// Reflective setter used by the runtime for dynamic access: each case matches the hash of
		/// one field name, and unknown hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 55594434:
					{
						this.patchesToOriginal = ((global::haxe.root.List) (@value) );
						return @value;
					}
					
					
					case 272177488:
					{
						this.patchSources = @value;
						return @value;
					}
					
					
					case 1771130534:
					{
						this.classes = @value;
						return @value;
					}
					
					
					case 1114002190:
					{
						this.defs = @value;
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Float variant: stores the double into the object-typed fields; patchesToOriginal has no
		/// case here because it is typed List.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 272177488:
					{
						this.patchSources = @value;
						return @value;
					}
					
					
					case 1771130534:
					{
						this.classes = @value;
						return @value;
					}
					
					
					case 1114002190:
					{
						this.defs = @value;
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Method names give a Closure bound to this instance; field names give the field's current
		/// value.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 2022358479:
					{
						return new global::haxe.lang.Closure(this, "list_defs", 2022358479);
					}
					
					
					case 1512786909:
					{
						return new global::haxe.lang.Closure(this, "searchProperty", 1512786909);
					}
					
					
					case 1755873914:
					{
						return new global::haxe.lang.Closure(this, "applyPatch", 1755873914);
					}
					
					
					case 1200967023:
					{
						return new global::haxe.lang.Closure(this, "getBackwardPatch", 1200967023);
					}
					
					
					case 1018883037:
					{
						return new global::haxe.lang.Closure(this, "patchForward", 1018883037);
					}
					
					
					case 1885344015:
					{
						return new global::haxe.lang.Closure(this, "patchBack", 1885344015);
					}
					
					
					case 673782845:
					{
						return new global::haxe.lang.Closure(this, "setGroup", 673782845);
					}
					
					
					case 172091735:
					{
						return new global::haxe.lang.Closure(this, "setInstance", 172091735);
					}
					
					
					case 1131127475:
					{
						return new global::haxe.lang.Closure(this, "parseClasses", 1131127475);
					}
					
					
					case 55594434:
					{
						return this.patchesToOriginal;
					}
					
					
					case 272177488:
					{
						return this.patchSources;
					}
					
					
					case 1771130534:
					{
						return this.classes;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 272177488:
					{
						return global::haxe.lang.Runtime.toDouble(this.patchSources);
					}
					
					
					case 1771130534:
					{
						return global::haxe.lang.Runtime.toDouble(this.classes);
					}
					
					
					case 1114002190:
					{
						return global::haxe.lang.Runtime.toDouble(this.defs);
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dispatches dynamic calls by method hash, taking arguments from dynargs in order; void
		/// methods break out and return null at the end.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 2022358479:
					{
						return this.list_defs(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1512786909:
					{
						return this.searchProperty(((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (dynargs[0]) ))) ));
					}
					
					
					case 1755873914:
					{
						this.applyPatch(dynargs[0], dynargs[1]);
						
						break;
					}
					
					
					case 1200967023:
					{
						return this.getBackwardPatch(dynargs[0], dynargs[1]);
					}
					
					
					case 1018883037:
					{
						this.patchForward(dynargs[0]);
						
						break;
					}
					
					
					case 1885344015:
					{
						this.patchBack();
						
						break;
					}
					
					
					case 673782845:
					{
						this.setGroup(dynargs[0]);
						
						break;
					}
					
					
					case 172091735:
					{
						return this.setInstance(dynargs[0]);
					}
					
					
					case 1131127475:
					{
						this.parseClasses(dynargs[0]);
						
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds this class's field names ahead of those the base class adds.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("patchesToOriginal");
				baseArr.push("patchSources");
				baseArr.push("classes");
				baseArr.push("defs");
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
