/*
 * Resets the stored count of every book listed in defs "library_upgrades.books":
 * library_book_simple gets 1 and every other book 0. It then replaces the whole "events" entry in
 * storage with a fresh object. Any event data stored before is discarded.
 */
using System;
using haxe.lang;
using haxe.root;

namespace mimevel.modules {
  public class LibraryMigration : HxObject {
    public LibraryMigration(EmptyObject empty) {}
    public LibraryMigration() { LibraryMigration.__hx_ctor_mimevel_modules_LibraryMigration(this); }
    public static    void __hx_ctor_mimevel_modules_LibraryMigration(mimevel.modules.LibraryMigration  __hx_this) {
    }
    public static    void migrate() {
      {
        int _g1_current = (int)(0);
        Array<object> _g1_keys = _DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object,object>(CopyObject.copyObject<object>(globals.context.defs.searchProperty(new Array<object>(new object[]{"library_upgrades", "books"}))));
        {
          while ((_g1_current < _g1_keys.length)){
                        string bookId = Runtime.toString(_g1_keys[_g1_current]);
                        _g1_current++;
            object bookInfo = globals.context.player.library.getBookInfo(bookId);
            if (string.Equals(bookId,"library_book_simple")) {
                            Runtime.setField_f(bookInfo, "Stored", 1137689987, 1);
                        }
            else {
                            Runtime.setField_f(bookInfo, "Stored", 1137689987, 0);
                        }
            globals.context.player.library.setBookInfo(bookId, bookInfo);
          }
          
        }
        
      }
      object def = null;
      object emptyEvents = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
      // Fresh events object with three hashed fields: the middle one is an empty object and the
      // other two are null.
      object events = new DynamicObject(new int[]{748393471, 1649460557, 1651054504}, new object[]{null, emptyEvents, null}, new int[]{}, new double[]{});
      def = events;
      globals.context.storage.set_property("events", def);
    }
  }
}


 // namespace mimevel.modules
