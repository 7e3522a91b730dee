/*
 * Helpers that reach into native MFC, ATL and COM objects by byte offset. They keep tree-view
 * check and bold marks consistent between items and their ancestors, manage reference-counted BSTR
 * data and VARIANT setup, and convert wide strings to ANSI using an inline 128-byte buffer before
 * falling back to the heap. Most control helpers read the window handle stored 32 bytes into the
 * wrapper object and send it one message. Tree check state is the state-image index in item-state
 * bits 12–15 (1 means unchecked), and bold is bit 0x10. Failures become exceptions through
 * _com_issue_error or ThrowHResult rather than return codes.
 */
#pragma warning disable 0109, 1633
#pragma warning disable 109
using System;
using System.Runtime.InteropServices;
using System.Security;
internal partial class Module1
{
	/// <summary>
	/// Returns 1 as soon as one direct child of hItem has the bold bit (0x10) in the state btt
	/// reports, otherwise 0. It walks only one level: TVM_GETNEXTITEM (4362) with TVGN_CHILD (4)
	/// gives the first child and TVGN_NEXT (1) each sibling. An item with no children returns 0.
	/// </summary>
	internal static unsafe int HasBoldChild(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		hItem = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 4u, (int)hItem);
		while (hItem != null)
		{
			if ((btt((CTreeCtrl*)f, hItem, 16u) & 16u) != 0u)
			{
				return 1;
			}
			hItem = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 1u, (int)hItem);
		}
		return 0;
	}

	/// <summary>
	/// Walks from hItem's parent (TVGN_PARENT, 3) up to the root, setting each ancestor's bold bit
	/// to 0x10 or 0 by whether any of its direct children is bold. The walk goes bottom-up, so each
	/// ancestor is judged after its child on the path has already been updated.
	/// </summary>
	internal static unsafe void UpdateParentsBold(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		_TREEITEM* parent = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 3u, (int)hItem);
		while (parent != null)
		{
			// 16 is the bold bit. It is passed to bts with mask 16, so no other state bit of the
			// parent changes.
			uint state = HasBoldChild(f, parent) == 0 ? 0u : 16u;
			bts((CTreeCtrl*)f, parent, 8u, null, 0, 0, state, 16u, 0);
			parent = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 3u, (int)parent);
		}
	}

	/// <summary>
	/// Returns 0 if any direct child has state-image index 1, read as (state &gt;&gt; 12) &amp; 3,
	/// and 1 otherwise. Children with index 0 or 2 do not block the result, and an item with no
	/// children returns 1.
	/// </summary>
	internal static unsafe int AreAllChildrenChecked(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		hItem = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 4u, (int)hItem);
		while (hItem != null)
		{
			if ((btt((CTreeCtrl*)f, hItem, uint.MaxValue) >> 12 & 3u) == 1u)
			{
				return 0;
			}
			hItem = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 1u, (int)hItem);
		}
		return 1;
	}

	/// <summary>
	/// Ancestor pass for check marks. For each ancestor of hItem, bottom-up, it passes the ancestor
	/// to avu when none of its direct children has index 1, and otherwise unchecks it. Because the
	/// ancestor is updated before moving higher, one unchecked leaf unchecks the whole chain above
	/// it.
	/// </summary>
	internal static unsafe void UpdateParentsCheck(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		_TREEITEM* parent = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 3u, (int)hItem);
		while (parent != null)
		{
			if (AreAllChildrenChecked(f, parent) != 0)
			{
				avu(f, parent);
			}
			else
			{
				UncheckItem(f, parent);
			}
			parent = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 3u, (int)parent);
		}
	}

	/// <summary>
	/// Maps the state-image index to index minus 1, so index 1 gives 0, index 2 gives 1 and no
	/// image (0) gives -1. Only bits 12–13 are read.
	/// </summary>
	internal static unsafe int GetCheckState(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		return (int)(btt((CTreeCtrl*)f, hItem, uint.MaxValue) >> 12 & 3u) - 1;
	}

	internal static unsafe void UncheckItem(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		// Clears bit 0x2000 and sets bit 0x1000, turning state-image index 2 into 1. Example:
		// state 0x2010 becomes 0x1010. The full state is then written back with mask
		// uint.MaxValue.
		uint state = btt((CTreeCtrl*)f, hItem, uint.MaxValue) & 4294959103u | 4096u;
		bts((CTreeCtrl*)f, hItem, 8u, null, 0, 0, state, uint.MaxValue, 0);
		// A second write with mask 16 and state 0 clears bold on the unchecked item. This is kept
		// separate so the bold bit is removed even though the first write copied it.
		bts((CTreeCtrl*)f, hItem, 8u, null, 0, 0, 0u, 16u, 0);
	}

	/// <summary>
	/// Depth-first and recursive: each descendant of hItem, at every depth, is passed to avu before
	/// its own children are visited. hItem itself is not touched.
	/// </summary>
	internal static unsafe void CheckAllChildren(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		_TREEITEM* child = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 4u, (int)hItem);
		while (child != null)
		{
			avu(f, child);
			CheckAllChildren(f, child);
			child = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 1u, (int)child);
		}
	}

	/// <summary>
	/// Repeats UncheckItem's two writes on every descendant of hItem, depth-first. It sets index 1
	/// and clears bold, and leaves hItem itself as it is.
	/// </summary>
	internal static unsafe void UncheckAllChildren(CFolderTreeCtrl1* f, _TREEITEM* hItem)
	{
		_TREEITEM* child = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 4u, (int)hItem);
		while (child != null)
		{
			uint state = btt((CTreeCtrl*)f, child, uint.MaxValue) & 4294959103u | 4096u;
			bts((CTreeCtrl*)f, child, 8u, null, 0, 0, state, uint.MaxValue, 0);
			bts((CTreeCtrl*)f, child, 8u, null, 0, 0, 0u, 16u, 0);
			UncheckAllChildren(f, child);
			child = (_TREEITEM*)SendMessageW(*(HWND__**)((nint)f + 32), 4362u, 1u, (int)child);
		}
	}

	/// <summary>
	/// Lazily resolves and caches a module handle at offset 4 from the wide name held at offset 12.
	/// GetModuleHandleW is tried first, so an already-loaded module is reused. LoadLibraryW is used
	/// only when that fails, and in that case the byte at offset 8 records 1 if the load succeeded.
	/// If both fail, the cache stays null and the next call tries again.
	/// </summary>
	internal static unsafe HINSTANCE__* GetIsolatedModule(CDllIsolationWrapperBase* f)
	{
		if (*(HINSTANCE__**)((nint)f + 4) == null)
		{
			ATL.x* moduleName = (ATL.x*)((nint)f + 12);
			HINSTANCE__* module = GetModuleHandleW(btv(moduleName));
			*(HINSTANCE__**)((nint)f + 4) = module;
			if (module == null)
			{
				module = LoadLibraryW(btv(moduleName));
				*(HINSTANCE__**)((nint)f + 4) = module;
				*(sbyte*)((nint)f + 8) = (sbyte)(module == null ? 0 : 1);
			}
		}
		return *(HINSTANCE__**)((nint)f + 4);
	}

	internal static unsafe void ObjectSerialize(CObject* f, CArchive* ar)
	{
	}

	internal static unsafe void ObjectAssertValid(CObject* f)
	{
	}

	internal static unsafe void ObjectDump(CObject* f, CDumpContext* dc)
	{
	}

	internal static unsafe void WndDoDataExchange(CWnd* f, CDataExchange* pDX)
	{
	}

	internal static unsafe void WndDisable(CWnd* f)
	{
		EnableWindow(*(HWND__**)((nint)f + 32), 0);
	}

	internal static unsafe void WndEnable(CWnd* f)
	{
		EnableWindow(*(HWND__**)((nint)f + 32), 1);
	}

	/// <summary>
	/// Accepts a null wrapper and returns null instead of dereferencing it. Otherwise it returns
	/// the handle at offset 32.
	/// </summary>
	internal static unsafe HWND__* WndGetSafeHwnd(CWnd* f)
	{
		if (f == null)
		{
			return null;
		}
		return *(HWND__**)((nint)f + 32);
	}

	internal static void LNSetThrowAllErrors(int flag)
	{
		Module1.LNSetThrowAllErrorsGlobal(flag);
	}

	internal static unsafe sbyte* LNStringGetText(LNString* f)
	{
		return bxt(f);
	}

	internal static unsafe uint LNStringGetLength(LNString* f)
	{
		return bxs(f);
	}

	internal static unsafe LNViewFolder* LNViewFolderAssign(LNViewFolder* f, LNViewFolder* viewfolder)
	{
		bxr((LNNote*)f, (LNNote*)viewfolder);
		return f;
	}

	internal static unsafe LNAttachment* LNAttachmentAssign(LNAttachment* f, LNAttachment* other)
	{
		bxq((LNItem*)f, (LNItem*)other);
		return f;
	}

	internal static unsafe uint NotesSessionInit(LNNotesSession* f, sbyte* pathname)
	{
		return bxk(f, 300u, 0, 0, 1, pathname);
	}

	/// <summary>
	/// Builds _bstr_t data as a 12-byte block: wide BSTR at offset 0, narrow copy at offset 4
	/// (starting null), and reference count at offset 8 (starting at 1). A null source is allowed
	/// and yields a null BSTR. A failed SysAllocString for a non-null source, or a failed block
	/// allocation, raises E_OUTOFMEMORY (-2147024882).
	/// </summary>
	internal static unsafe _bstr_t* BstrConstruct(_bstr_t* f, char* s)
	{
		_bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
		bool constructed = false;
		_bstr_t.Data_t* result;
		try
		{
			if (data != null)
			{
				*(int*)((nint)data + 4) = 0;
				*(int*)((nint)data + 8) = 1;
				char* text = SysAllocString(s);
				*(char**)data = text;
				if (text == null && s != null)
				{
					_com_issue_error(-2147024882);
				}
				result = data;
			}
			else
			{
				result = null;
			}
			// Set only after construction finishes, so the finally block frees the block only when
			// _com_issue_error threw on the way here.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)data);
			}
		}
		*(_bstr_t.Data_t**)f = result;
		// Throwing here, after storing, reports a null data block from the failed allocation. The
		// _bstr_t still holds null at that point.
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		return f;
	}

	/// <summary>
	/// Releases one reference and nulls the pointer, so calling this twice on the same _bstr_t does
	/// nothing the second time.
	/// </summary>
	internal static unsafe void BstrFree(_bstr_t* f)
	{
		_bstr_t.Data_t* data = *(_bstr_t.Data_t**)f;
		if (data != null)
		{
			BstrDataRelease(data);
			*(_bstr_t.Data_t**)f = null;
		}
	}

	/// <summary>
	/// Decrements the count at offset 8 atomically. Only the caller that takes it to 0 frees the
	/// wide BSTR, the narrow copy (through bup) and the block. It returns the new count, for
	/// example 2 becomes 1 and nothing is freed.
	/// </summary>
	internal static unsafe uint BstrDataRelease(_bstr_t.Data_t* f)
	{
		uint count = (uint)InterlockedDecrement((int*)((nint)f + 8));
		if (count == 0u && f != null)
		{
			char* wideText = *(char**)f;
			if (wideText != null)
			{
				SysFreeString(wideText);
			}
			sbyte* narrowText = *(sbyte**)((nint)f + 4);
			if (narrowText != null)
			{
				bup((void*)narrowText);
			}
			delete((void*)f);
		}
		return count;
	}

	internal static unsafe _variant_t* VariantConstruct(_variant_t* f, tagVARIANT* varSrc)
	{
		// VariantCopy clears its destination first, so f must be initialised to VT_EMPTY here or
		// it would try to clear uninitialised memory.
		VariantInit((tagVARIANT*)f);
		int hr = VariantCopy((tagVARIANT*)f, varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return f;
	}

	/// <summary>
	/// Sets vt to 8 (VT_BSTR) and stores the new BSTR at offset 8 of the VARIANT. A null source is
	/// allowed, but an allocation failure for a non-null source raises E_OUTOFMEMORY.
	/// </summary>
	internal static unsafe _variant_t* VariantConstruct(_variant_t* f, char* pSrc)
	{
		*(short*)f = 8;
		char* text = SysAllocString(pSrc);
		*(char**)((nint)f + 8) = text;
		if (text == null && pSrc != null)
		{
			_com_issue_error(-2147024882);
		}
		return f;
	}

	internal static unsafe _variant_t* VariantConstruct(_variant_t* f, sbyte* pSrc)
	{
		*(short*)f = 8;
		*(char**)((nint)f + 8) = bxj(pSrc);
		return f;
	}

	internal static unsafe void VariantDestroy(_variant_t* f)
	{
		VariantClear((tagVARIANT*)f);
	}

	internal static unsafe CRuntimeClass* ConvertNotesGetBaseClass()
	{
		return bxi();
	}

	/// <summary>
	/// Binds each dialog control ID to a member wrapper. The wrappers are 84 bytes apart, starting
	/// at offset 116. The OnCheck handlers below read these same members' window handles at wrapper
	/// offset plus 32.
	/// </summary>
	internal static unsafe void ConvertNotesDoDataExchange(CConvertNotes* f, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1035, (CWnd*)((nint)f + 116));
		DDX_Control(pDX, 1036, (CWnd*)((nint)f + 200));
		DDX_Control(pDX, 1010, (CWnd*)((nint)f + 284));
		DDX_Control(pDX, 1069, (CWnd*)((nint)f + 368));
		DDX_Control(pDX, 1063, (CWnd*)((nint)f + 452));
		DDX_Control(pDX, 1044, (CWnd*)((nint)f + 536));
		DDX_Control(pDX, 1037, (CWnd*)((nint)f + 620));
		DDX_Control(pDX, 1064, (CWnd*)((nint)f + 704));
		DDX_Control(pDX, 1011, (CWnd*)((nint)f + 788));
		DDX_Control(pDX, 1043, (CWnd*)((nint)f + 872));
		DDX_Control(pDX, 1042, (CWnd*)((nint)f + 956));
		DDX_Control(pDX, 1062, (CWnd*)((nint)f + 1040));
		DDX_Control(pDX, 1066, (CWnd*)((nint)f + 1124));
		DDX_Control(pDX, 1067, (CWnd*)((nint)f + 1208));
		DDX_Control(pDX, 1068, (CWnd*)((nint)f + 1292));
	}

	internal static unsafe AFX_MSGMAP* ConvertNotesGetMessageMap(CConvertNotes* f)
	{
		return ayz();
	}

	internal static unsafe void ConvertNotesOnCheck1069(CConvertNotes* f)
	{
		// Offset 400 is the handle of the wrapper at 368, which is bound to ID 1069. BM_GETCHECK
		// (240) returning 1 (BST_CHECKED) passes 1 to bwx for control 1063, and any other state
		// passes 0.
		if (SendMessageW(*(HWND__**)((nint)f + 400), 240u, 0u, 0) == 1)
		{
			bwx(bww((CWnd*)f, 1063), 1);
		}
		else
		{
			bwx(bww((CWnd*)f, 1063), 0);
		}
	}

	internal static unsafe void ConvertNotesOnCheck1064(CConvertNotes* f)
	{
		// Offset 736 is the handle of the wrapper at 704 (ID 1064). Its checked state drives the
		// same value onto the three controls 1066, 1067 and 1068 together.
		if (SendMessageW(*(HWND__**)((nint)f + 736), 240u, 0u, 0) == 1)
		{
			bwx(bww((CWnd*)f, 1066), 1);
			bwx(bww((CWnd*)f, 1067), 1);
			bwx(bww((CWnd*)f, 1068), 1);
		}
		else
		{
			bwx(bww((CWnd*)f, 1066), 0);
			bwx(bww((CWnd*)f, 1067), 0);
			bwx(bww((CWnd*)f, 1068), 0);
		}
	}

	internal static unsafe void ConvertNotesOnCheck1035(CConvertNotes* f)
	{
		// Offset 148 is the handle of the wrapper at 116 (ID 1035). Control 1011 follows its
		// checked state.
		if (SendMessageW(*(HWND__**)((nint)f + 148), 240u, 0u, 0) == 1)
		{
			bwx(bww((CWnd*)f, 1011), 1);
		}
		else
		{
			bwx(bww((CWnd*)f, 1011), 0);
		}
	}

	/// <summary>
	/// Thread entry: publishes the dialog pointer in the static MessagemyPtr before calling azw, so
	/// code running under azw can reach it. It returns 1 after azw returns.
	/// </summary>
	internal static unsafe uint MessageThreadProc(void* pArg)
	{
		MessagemyPtr = (CConvertNotes*)pArg;
		azw((CConvertNotes*)pArg);
		return 1u;
	}

	internal static unsafe void RTAttachmentDestroy(LNRTAttachment* f)
	{
		bvf((LNRTEmbeddedObject*)f);
	}

	internal static unsafe void ConvertNotesEmptyHandler(CConvertNotes* f)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringEquals(ATL.w* str1, char* psz2)
	{
		return btj(str1, psz2) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringNotEquals(ATL.w* str1, char* psz2)
	{
		return btj(str1, psz2) != 0;
	}

	/// <summary>
	/// The Get helpers throw E_POINTER instead of returning null, so callers can use the interface
	/// pointer straight away.
	/// </summary>
	internal static unsafe Redemption.IRDOSession* RdoSessionPtrGet(dw* f)
	{
		Redemption.IRDOSession* session = *(Redemption.IRDOSession**)f;
		if (session == null)
		{
			_com_issue_error(-2147467261);
		}
		return session;
	}

	internal static unsafe Redemption.IRDOFolder* RdoFolderPtrGet(ds* f)
	{
		Redemption.IRDOFolder* folder = *(Redemption.IRDOFolder**)f;
		if (folder == null)
		{
			_com_issue_error(-2147467261);
		}
		return folder;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RdoFolderPtrNotNull(ds* f, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(int*)f != 0;
	}

	internal static unsafe Redemption.IRDOItems* RdoItemsPtrGet(du* f)
	{
		Redemption.IRDOItems* items = *(Redemption.IRDOItems**)f;
		if (items == null)
		{
			_com_issue_error(-2147467261);
		}
		return items;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RdoItemsPtrNotNull(du* f, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(int*)f != 0;
	}

	internal static unsafe Redemption.IRDOMail* RdoMailPtrGet(dt* f)
	{
		Redemption.IRDOMail* mail = *(Redemption.IRDOMail**)f;
		if (mail == null)
		{
			_com_issue_error(-2147467261);
		}
		return mail;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RdoMailPtrNotNull(dt* f, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(int*)f != 0;
	}

	internal static unsafe Redemption.IRDOContactItem* RdoContactPtrGet(dx* f)
	{
		Redemption.IRDOContactItem* contact = *(Redemption.IRDOContactItem**)f;
		if (contact == null)
		{
			_com_issue_error(-2147467261);
		}
		return contact;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RdoContactPtrNotNull(dx* f, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(int*)f != 0;
	}

	internal static unsafe Redemption.IRDOAppointmentItem* RdoAppointmentPtrGet(dy* f)
	{
		Redemption.IRDOAppointmentItem* appointment = *(Redemption.IRDOAppointmentItem**)f;
		if (appointment == null)
		{
			_com_issue_error(-2147467261);
		}
		return appointment;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RdoAppointmentPtrNotNull(dy* f, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(int*)f != 0;
	}

	internal static unsafe Redemption.IRDOTaskItem* RdoTaskPtrGet(dz* f)
	{
		Redemption.IRDOTaskItem* task = *(Redemption.IRDOTaskItem**)f;
		if (task == null)
		{
			_com_issue_error(-2147467261);
		}
		return task;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RdoTaskPtrNotNull(dz* f, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(int*)f != 0;
	}

	internal static unsafe Redemption.IRDOStore* RdoStorePtrGet(dv* f)
	{
		Redemption.IRDOStore* store = *(Redemption.IRDOStore**)f;
		if (store == null)
		{
			_com_issue_error(-2147467261);
		}
		return store;
	}

	/// <summary>
	/// Points the buffer pointer at the inline storage that starts 4 bytes in, before Init runs.
	/// AllocConversionBuffer relies on this to tell inline storage from a heap block.
	/// </summary>
	internal static unsafe ATL.ea* AnsiConverterConstruct(ATL.ea* f, char* psz, uint nCodePage)
	{
		*(sbyte**)f = (sbyte*)((nint)f + 4);
		AnsiConverterInit(f, psz, nCodePage);
		return f;
	}

	/// <summary>
	/// Frees only heap buffers. When the pointer still equals the inline storage at offset 4, there
	/// is nothing to free.
	/// </summary>
	internal static unsafe void AnsiConverterDestroy(ATL.ea* f)
	{
		sbyte* buffer = *(sbyte**)f;
		if (buffer != (sbyte*)((nint)f + 4))
		{
			free((void*)buffer);
		}
	}

	internal static unsafe sbyte* AnsiConverterGetString(ATL.ea* f)
	{
		return *(sbyte**)f;
	}

	/// <summary>
	/// A null input leaves a null result and no allocation. Otherwise the first guess is 4 bytes
	/// per UTF-16 unit, including the terminator. For example "abc" gives length 4 and size 16,
	/// which fits the 128-byte inline buffer.
	/// </summary>
	internal static unsafe void AnsiConverterInit(ATL.ea* f, char* psz, uint nConvertCodePage)
	{
		if (psz == null)
		{
			*(sbyte**)f = null;
			return;
		}
		int length = lstrlenW(psz) + 1;
		int size = length << 2;
		AllocConversionBuffer((sbyte**)f, size, (sbyte*)((nint)f + 4), 128);
		// The length includes the terminator, so the converted text is null-terminated. A zero
		// return means failure.
		if (WideCharToMultiByte(nConvertCodePage, 0u, psz, length, *(sbyte**)f, size, null, null) == 0)
		{
			// Only ERROR_INSUFFICIENT_BUFFER (122) gets a retry. The code asks for the exact size,
			// grows the buffer and converts again. Any other error, or a failed retry, is thrown.
			if (GetLastError() == 122u)
			{
				size = WideCharToMultiByte(nConvertCodePage, 0u, psz, length, null, 0, null, null);
				AllocConversionBuffer((sbyte**)f, size, (sbyte*)((nint)f + 4), 128);
				if (WideCharToMultiByte(nConvertCodePage, 0u, psz, length, *(sbyte**)f, size, null, null) != 0)
				{
					return;
				}
			}
			ThrowLastError();
		}
	}

	/// <summary>
	/// Ensures *ppBuff holds at least nLength bytes. It uses the fixed buffer when nLength is no
	/// more than nFixedBufferLength, and the heap otherwise. A heap buffer being replaced by the
	/// fixed one is freed, and a heap buffer that must grow is reallocated with _recalloc. Bad
	/// arguments raise E_INVALIDARG (-2147024809).
	/// </summary>
	internal static unsafe void AllocConversionBuffer(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
	{
		if (ppBuff == null)
		{
			ThrowHResult(-2147024809);
		}
		if (nLength < 0)
		{
			ThrowHResult(-2147024809);
		}
		if (pszFixedBuffer == null)
		{
			ThrowHResult(-2147024809);
		}
		sbyte* buffer = *ppBuff;
		if (buffer != pszFixedBuffer)
		{
			if (nLength > nFixedBufferLength)
			{
				sbyte* newBuffer = (sbyte*)_recalloc((void*)buffer, (uint)nLength, 1u);
				if (newBuffer == null)
				{
					ThrowHResult(-2147024882);
				}
				*ppBuff = newBuffer;
			}
			else
			{
				free((void*)buffer);
				*ppBuff = pszFixedBuffer;
			}
		}
		else if (nLength > nFixedBufferLength)
		{
			*ppBuff = (sbyte*)calloc((uint)nLength, 1u);
		}
		else
		{
			*ppBuff = pszFixedBuffer;
		}
		// This single check also covers a null result from calloc, turning it into E_OUTOFMEMORY.
		if (*ppBuff == null)
		{
			ThrowHResult(-2147024882);
		}
	}

	internal static unsafe int DialogCreate(CDialog* f, uint nIDTemplate, CWnd* pParentWnd)
	{
		// Passing the template ID as a pointer value below 0x10000 is the MAKEINTRESOURCE form, so
		// the dialog is found by resource ID rather than by name.
		return beq(f, (char*)(ushort)nIDTemplate, pParentWnd);
	}

	internal static void ThrowLastError()
	{
		uint error = GetLastError();
		// A code that is 0, or negative as int (already an HRESULT), passes through unchanged.
		// Otherwise it is wrapped as a Win32 HRESULT: for example 122 becomes 0x8007007A.
		uint hr = (int)error <= 0 ? error : (error & 65535u | 2147942400u);
		ThrowHResult((int)hr);
	}

	internal static unsafe COleVariant* OleVariantConstruct(COleVariant* f, char* lpszSrc)
	{
		*(short*)f = 0;
		bvs(f, lpszSrc);
		return f;
	}

	internal static unsafe uint ButtonGetState(CButton* f)
	{
		return (uint)SendMessageW(*(HWND__**)((nint)f + 32), 242u, 0u, 0);
	}

	internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
	{
		return CreateDirectoryW(lpPathName, lpSecurityAttributes);
	}

	internal static unsafe int ComboGetCurSel(CComboBox* f)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 327u, 0u, 0);
	}

	internal static unsafe int ButtonGetCheck(CButton* f)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 240u, 0u, 0);
	}

	internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
	{
		return MessageBoxW(hWnd, lpText, lpCaption, uType);
	}

	internal static unsafe void OleVariantDestroy(COleVariant* f)
	{
		VariantClear((tagVARIANT*)f);
	}

	/// <summary>
	/// Returns false unless both dates have status 0 (valid). Negative OLE dates keep a positive
	/// time fraction, so each side is first mapped onto a linear scale as 2*ceil(x) - x. For
	/// example -1.25 becomes -0.75, because ceil is -1 and -1 - (-0.25) = -0.75.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DateTimeLess(ATL.COleDateTime* f, ATL.COleDateTime* date)
	{
		if (*(int*)((nint)f + 8) == 0 && *(int*)((nint)date + 8) == 0)
		{
			double left = *(double*)f;
			if (left < 0d)
			{
				double leftWhole = ceil(left);
				left = leftWhole - (left - leftWhole);
			}
			double right = *(double*)date;
			if (right < 0d)
			{
				double rightWhole = ceil(right);
				right = rightWhole - (right - rightWhole);
			}
			return left < right;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DateTimeLessOrEqual(ATL.COleDateTime* f, ATL.COleDateTime* date)
	{
		if (DateTimeLess(f, date))
		{
			return true;
		}
		// Equality uses the raw doubles when both are valid. Two dates that both have status 2
		// also count as equal. Mixed statuses are never equal.
		int status = *(int*)((nint)f + 8);
		if (status == *(int*)((nint)date + 8))
		{
			bool equal = status == 0 ? *(double*)f == *(double*)date : status == 2;
			if (equal)
			{
				return true;
			}
		}
		return false;
	}

	internal static unsafe void RichEditReplaceSel(CRichEditCtrl* f, char* lpszNewText, int bCanUndo)
	{
		SendMessageW(*(HWND__**)((nint)f + 32), 194u, (uint)bCanUndo, (int)lpszNewText);
	}

	internal static unsafe int RichEditGetLineCount(CRichEditCtrl* f)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 186u, 0u, 0);
	}

	/// <summary>
	/// Starts as value 0.0 with status 0, so the new date is valid.
	/// </summary>
	internal static unsafe ATL.COleDateTime* DateTimeConstruct(ATL.COleDateTime* f)
	{
		*(double*)f = 0d;
		*(int*)((nint)f + 8) = 0;
		return f;
	}

	/// <summary>
	/// E_OUTOFMEMORY becomes an MFC memory exception, and every other HRESULT becomes an OLE
	/// exception carrying that code.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal static unsafe CToolBarCtrl* ToolBarGetCtrl(CToolBar* f)
	{
		return (CToolBarCtrl*)f;
	}

	internal static unsafe void OperatorDelete(void* p)
	{
		delete(p);
	}

	internal static unsafe void ExplorerDestroy(CExplorer1* f)
	{
		bub((CWnd*)f);
	}

	internal static unsafe CRuntimeClass* ExplorerGetBaseClass()
	{
		return bye();
	}

	internal static unsafe CRuntimeClass* FirstDialogGetBaseClass()
	{
		return bxi();
	}

	internal static unsafe void FirstDialogDoDataExchange(FirstDialog* f, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1002, (CWnd*)((nint)f + 116));
	}

	internal static unsafe AFX_MSGMAP* FirstDialogGetMessageMap(FirstDialog* f)
	{
		return bgu();
	}

	internal static unsafe void AppDestroy(CNSFConverterApp* f)
	{
		byr((CWinApp*)f);
	}

	internal static unsafe uint LNGetErrorMessage(uint error, sbyte* buffer, uint buflen)
	{
		return LNGetErrorMessageText(error, buffer, buflen, 0);
	}

	/// <summary>
	/// Zeroes the original rectangle (offset 0), the new rectangle (20), a third rectangle (36),
	/// the change flags and deltas (52–68), and fields near the end of the object. The field at
	/// offset 12368 gets the COLOR_BTNFACE (15) system colour.
	/// </summary>
	internal static unsafe CBPCtrlAnchorMap* AnchorMapConstruct(CBPCtrlAnchorMap* f)
	{
		SetRect((tagRECT*)f, 0, 0, 0, 0);
		*(int*)((nint)f + 16) = 0;
		SetRect((tagRECT*)((nint)f + 20), 0, 0, 0, 0);
		SetRect((tagRECT*)((nint)f + 36), 0, 0, 0, 0);
		*(int*)((nint)f + 52) = 0;
		*(int*)((nint)f + 56) = 0;
		*(int*)((nint)f + 60) = 0;
		*(int*)((nint)f + 64) = 0;
		*(int*)((nint)f + 68) = 0;
		*(int*)((nint)f + 12360) = 0;
		*(int*)((nint)f + 12364) = 0;
		*(int*)((nint)f + 12368) = (int)GetSysColor(15);
		*(int*)((nint)f + 12372) = 0;
		return f;
	}

	/// <summary>
	/// Stores the new rectangle at offset 20 and compares it with the original at offset 0. Flags
	/// at offset 52 record which edges moved: left 64, top 16, right 128, bottom 32. A null
	/// rectangle changes nothing.
	/// </summary>
	internal static unsafe void AnchorMapSetWindowRect(CBPCtrlAnchorMap* f, tagRECT* pWndRect)
	{
		if (pWndRect != null)
		{
			*(int*)((nint)f + 20) = *(int*)pWndRect;
			*(int*)((nint)f + 24) = *(int*)((nint)pWndRect + 4);
			*(int*)((nint)f + 28) = *(int*)((nint)pWndRect + 8);
			*(int*)((nint)f + 32) = *(int*)((nint)pWndRect + 12);
			*(int*)((nint)f + 52) = 0;
			int newLeft = *(int*)((nint)f + 20);
			int oldLeft = *(int*)f;
			if (newLeft != oldLeft)
			{
				*(int*)((nint)f + 52) = 64;
			}
			int newTop = *(int*)((nint)f + 24);
			int oldTop = *(int*)((nint)f + 4);
			if (newTop != oldTop)
			{
				*(int*)((nint)f + 52) = *(int*)((nint)f + 52) | 16;
			}
			int newRight = *(int*)((nint)f + 28);
			int oldRight = *(int*)((nint)f + 8);
			if (newRight != oldRight)
			{
				*(int*)((nint)f + 52) = *(int*)((nint)f + 52) | 128;
			}
			int newBottom = *(int*)((nint)f + 32);
			int oldBottom = *(int*)((nint)f + 12);
			if (newBottom != oldBottom)
			{
				*(int*)((nint)f + 52) = *(int*)((nint)f + 52) | 32;
			}
			// This equals new width minus original width. For example, original (0,0,100,50) and
			// new (0,0,120,60) give 20 here and 10 for the height. These deltas are added to the
			// running totals at offsets 44 and 48, and the original rectangle is left as it is.
			int widthChange = oldLeft + (newRight - oldRight - newLeft);
			*(int*)((nint)f + 56) = widthChange;
			int heightChange = oldTop + (newBottom - oldBottom - newTop);
			*(int*)((nint)f + 60) = heightChange;
			*(int*)((nint)f + 44) = *(int*)((nint)f + 44) + widthChange;
			*(int*)((nint)f + 48) = *(int*)((nint)f + 48) + heightChange;
		}
	}

	internal static unsafe void AboutDlgDestroy(CAboutDlg* f)
	{
		bxg((CDialog*)f);
	}

	internal static unsafe void AboutDlgDoDataExchange(CAboutDlg* f, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// The control wrappers sit past offset 12496, which is where ConverterDlgGetIcon reads the
	/// dialog's icon handle.
	/// </summary>
	internal static unsafe void ConverterDlgDoDataExchange(CNSFConverterDlg* f, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1003, (CWnd*)((nint)f + 12500));
		DDX_Control(pDX, 1004, (CWnd*)((nint)f + 12616));
		DDX_Control(pDX, 1005, (CWnd*)((nint)f + 12796));
		DDX_Control(pDX, 1017, (CWnd*)((nint)f + 13284));
		DDX_Control(pDX, 1035, (CWnd*)((nint)f + 13740));
	}

	internal static unsafe AFX_MSGMAP* ConverterDlgGetMessageMap(CNSFConverterDlg* f)
	{
		return bif();
	}

	internal static unsafe HICON__* ConverterDlgGetIcon(CNSFConverterDlg* f)
	{
		return *(HICON__**)((nint)f + 12496);
	}

	/// <summary>
	/// Always runs buf on the object. Bit 0 of i decides whether the memory is also released. The
	/// object's address is returned either way.
	/// </summary>
	internal static unsafe void* DocumentScalarDelete(LNDocument* f, uint i)
	{
		buf(f);
		if ((i & 1u) != 0u)
		{
			delete((void*)f);
		}
		return (void*)f;
	}

	/// <summary>
	/// The argument is ignored. It passes the globals dlgNSFConverter, iFolderNumber and mailno to
	/// bit, so those must be set before this runs.
	/// </summary>
	internal static unsafe uint ShowPreviewInNSFMAIL(void* p)
	{
		bit(dlgNSFConverter, (uint)iFolderNumber, mailno);
		return 0u;
	}

	internal static unsafe void StdioFileExDestroy(CStdioFileEx* f)
	{
		bzl((CStdioFile*)f);
	}

	internal static unsafe int ConverterDlgPreTranslateMessage(CNSFConverterDlg* f, tagMSG* pMsg)
	{
		// Offset 4 of MSG is the message and offset 8 is wParam. A WM_KEYDOWN (256) for Enter (13)
		// or Escape (27) is zeroed, so the dialog's default close handling never sees it.
		if (*(int*)((nint)pMsg + 4) == 256)
		{
			uint key = (uint)(*(int*)((nint)pMsg + 8));
			if (key == 13u || key == 27u)
			{
				*(int*)((nint)pMsg + 8) = 0;
				*(int*)((nint)pMsg + 4) = 0;
			}
		}
		// This test ignores the message type: any message whose wParam is 'C' (67) is zeroed while
		// Ctrl (17) is down, because GetKeyState is negative when the key is down. The message is
		// then passed on to bzd.
		if (*(int*)((nint)pMsg + 8) == 67 && GetKeyState(17) < 0)
		{
			*(int*)((nint)pMsg + 8) = 0;
			*(int*)((nint)pMsg + 4) = 0;
		}
		return bzd((CDialog*)f, pMsg);
	}

	internal static unsafe void ConverterDlgOnNotify(CNSFConverterDlg* f, tagNMHDR* pNMHDR, int* pResult)
	{
		*pResult = 0;
	}

	internal static unsafe int ListSetItem(CListCtrl* f, tagLVITEMW* pItem)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 4172u, 0u, (int)pItem);
	}

	internal static unsafe int ListInsertItem(CListCtrl* f, tagLVITEMW* pItem)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 4173u, 0u, (int)pItem);
	}

	internal static unsafe int ProgressSetPos(CProgressCtrl* f, int nPos)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 1026u, (uint)nPos, 0);
	}

	internal static unsafe int ToolBarEnableButton(CToolBarCtrl* f, int nID, int bEnable)
	{
		// TB_ENABLEBUTTON takes the flag in the low word of lParam, so the cast to ushort keeps
		// only those 16 bits.
		return SendMessageW(*(HWND__**)((nint)f + 32), 1025u, (uint)nID, (ushort)bEnable);
	}

	internal static unsafe int StatusBarSetText(CStatusBarCtrl* f, char* lpszText, int nPane, int nType)
	{
		// SB_SETTEXTW packs the pane index and drawing type into one wParam, so they are ORed
		// together.
		return SendMessageW(*(HWND__**)((nint)f + 32), 1035u, (uint)(nPane | nType), (int)lpszText);
	}

	internal static unsafe int ListDeleteColumn(CListCtrl* f, int nCol)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 4124u, (uint)nCol, 0);
	}

	internal static unsafe int HeaderGetItemCount(CHeaderCtrl* f)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 4608u, 0u, 0);
	}

	internal static unsafe int ListDeleteAllItems(CListCtrl* f)
	{
		return SendMessageW(*(HWND__**)((nint)f + 32), 4105u, 0u, 0);
	}

	internal static unsafe int TreeDeleteAllItems(CTreeCtrl* f)
	{
		// TVM_DELETEITEM with TVI_ROOT (-65536) removes every item in the tree.
		return SendMessageW(*(HWND__**)((nint)f + 32), 4353u, 0u, -65536);
	}

	internal static unsafe CRuntimeClass* NsfWaitGetBaseClass()
	{
		return bxi();
	}

	internal static unsafe void NsfWaitDoDataExchange(CNSFWAIT* f, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Each RegisterCleanup method hands one static function to _atexit_m, so that function runs
	/// when the module's managed exit handlers run.
	/// </summary>
	internal static unsafe void RegisterCleanup1()
	{
		_atexit_m((delegate*<void>)&blo);
	}

	internal static unsafe void RegisterCleanup2()
	{
		_atexit_m((delegate*<void>)&blq);
	}

	internal static unsafe void RegisterCleanup3()
	{
		_atexit_m((delegate*<void>)&bls);
	}

	internal static unsafe void RegisterCleanup4()
	{
		_atexit_m((delegate*<void>)&blu);
	}

	internal static unsafe void RegisterCleanup5()
	{
		_atexit_m((delegate*<void>)&blw);
	}

	internal static unsafe void RegisterCleanup6()
	{
		_atexit_m((delegate*<void>)&bly);
	}

	internal static unsafe void RegisterCleanup7()
	{
		_atexit_m((delegate*<void>)&bma);
	}

	internal static unsafe void RegisterCleanup8()
	{
		_atexit_m((delegate*<void>)&bmc);
	}

	internal static unsafe void RegisterCleanup9()
	{
		_atexit_m((delegate*<void>)&bme);
	}

	internal static unsafe void RegisterCleanup10()
	{
		_atexit_m((delegate*<void>)&bmg);
	}

	internal static unsafe void RegisterCleanup11()
	{
		_atexit_m((delegate*<void>)&bmk);
	}

	internal static unsafe CRuntimeClass* DialogGetBaseClass()
	{
		return bxi();
	}
}
