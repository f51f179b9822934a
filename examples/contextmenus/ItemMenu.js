// The example page's own menu type: Open the item, or Sort it from a submenu.
var ItemMenuDescs = new Array();

function ItemMenuText(strings, key)
{
    for (var i = 0; i < strings.length; i++)
        if (strings[i][0] == key)
            return strings[i][1];
    return key;
}

function ItemMenuAddRow(table, text, args, submenu)
{
    var row = table.insertRow(-1);
    row.insertCell(-1).appendChild(document.createTextNode(text));
    row.args = args;
    row.submenu = submenu;
}

function ItemMenuBuild(table, desc, strings)
{
    ItemMenuAddRow(table, ItemMenuText(strings, 'open'), ['open', desc.id], null);
    ItemMenuAddRow(table, ItemMenuText(strings, 'sort') + ' >', null, 'sort');
}

function ItemMenuBuildSubmenu(table, desc, submenu, strings)
{
    ItemMenuAddRow(table, ItemMenuText(strings, 'up'), [submenu, desc.id, 'up'], null);
    ItemMenuAddRow(table, ItemMenuText(strings, 'down'), [submenu, desc.id, 'down'], null);
}
