// Client half of ContextMenus and ContextMenu: runs each menu type's init function once the page
// has loaded, shows a type's menu on a right-click over an element whose id its descs list, and
// posts the chosen item's arguments back to the type's postBackTo.
//
// A type's buildMenu(table, desc, strings) adds a row to the menu's table for each item: a row
// with an args array is an item to choose, a row with a submenu value opens the submenu, which
// buildSubmenu(table, desc, submenu, strings) fills the same way.

var WOACMInitFuncs = new Array();
var WOACMMenuTypes = new Array();
var WOACMAppRootDir = '';
var WOACMImages = new Array();
var WOACMArgSep = '@#^';
var WOACMShownType = null;
var WOACMShownDesc = null;

function WOACMCacheImage(src, count)
{
    var img = new Image();
    img.src = WOACMAppRootDir + '/' + src;
    WOACMImages[WOACMImages.length] = img;
}

function WOACMContainer(id)
{
    return document.getElementById(id);
}

function WOACMHideMenus()
{
    WOACMContainer('WOACMContextMenuID').style.display = 'none';
    WOACMContainer('WOACMContextSubmenuID').style.display = 'none';
}

// Empties the container's table and hands it on for a build function to fill.
function WOACMEmptyTable(container)
{
    var table = container.getElementsByTagName('table')[0];
    while (table.rows.length > 0)
        table.deleteRow(0);
    return table;
}

function WOACMShowAt(container, left, top)
{
    container.style.left = left + 'px';
    container.style.top = top + 'px';
    container.style.display = 'block';
}

function WOACMFindDesc(el)
{
    for (; el != null; el = el.parentNode)
    {
        if (!el.id)
            continue;
        for (var t = 0; t < WOACMMenuTypes.length; t++)
        {
            var descs = WOACMMenuTypes[t].descs;
            for (var d = 0; d < descs.length; d++)
            {
                if (descs[d].id == el.id)
                {
                    WOACMShownType = WOACMMenuTypes[t];
                    WOACMShownDesc = descs[d];
                    return true;
                }
            }
        }
    }
    return false;
}

function WOACMHandleContextMenu(event)
{
    WOACMHideMenus();
    if (!WOACMFindDesc(event.target))
        return true;

    var menu = WOACMContainer('WOACMContextMenuID');
    WOACMShownType.buildMenu(WOACMEmptyTable(menu), WOACMShownDesc, WOACMShownType.strings);
    WOACMShowAt(menu, event.pageX, event.pageY);
    event.preventDefault();
    return false;
}

function WOACMRow(event)
{
    for (var el = event.target; el != null; el = el.parentNode)
        if (el.tagName == 'TR')
            return el;
    return null;
}

function WOACMHandleMenuMouseOver(event)
{
    var row = WOACMRow(event);
    if (row == null)
        return;
    row.style.backgroundColor = '#c8d8f0';

    var menu = WOACMContainer('WOACMContextMenuID');
    var submenu = WOACMContainer('WOACMContextSubmenuID');
    if (!menu.contains(row))
        return;
    submenu.style.display = 'none';
    if (row.submenu != null)
    {
        WOACMShownType.buildSubmenu(WOACMEmptyTable(submenu), WOACMShownDesc, row.submenu, WOACMShownType.strings);
        WOACMShowAt(submenu, menu.offsetLeft + menu.offsetWidth, menu.offsetTop + row.offsetTop);
    }
}

function WOACMHandleMenuMouseOut(event)
{
    var row = WOACMRow(event);
    if (row != null)
        row.style.backgroundColor = '';
}

// Quotes are escaped as Utility.EscapeQuotesForJavascript does, for ContextMenu.ParsePostBackArg.
function WOACMJoinArgs(args)
{
    var escaped = new Array();
    for (var i = 0; i < args.length; i++)
        escaped[i] = String(args[i]).replace(/"/g, '\\"').replace(/'/g, "\\'");
    return escaped.join(WOACMArgSep);
}

function WOACMHandleMenuMouseUp(event)
{
    var row = WOACMRow(event);
    if (event.button != 0 || row == null || row.args == null)
        return;
    WOACMHideMenus();
    __doPostBack(WOACMShownType.postBackTo, WOACMJoinArgs(row.args));
}

function WOACMInit()
{
    var ids = ['WOACMContextMenuID', 'WOACMContextSubmenuID'];
    for (var i = 0; i < ids.length; i++)
    {
        var style = WOACMContainer(ids[i]).style;
        style.position = 'absolute';
        style.backgroundColor = 'white';
        style.border = '1px solid gray';
        style.cursor = 'default';
    }
    WOACMHideMenus();

    WOACMInitInitFuncs();
    for (var f = 0; f < WOACMInitFuncs.length; f++)
        WOACMInitFuncs[f]();

    document.addEventListener('contextmenu', WOACMHandleContextMenu);
    document.addEventListener('mousedown', function (event) {
        if (!WOACMContainer('WOACMContextMenuID').contains(event.target) &&
            !WOACMContainer('WOACMContextSubmenuID').contains(event.target))
            WOACMHideMenus();
    });
}

window.addEventListener('load', WOACMInit);
