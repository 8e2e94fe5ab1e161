/*
 * Stand-in for overLIB, the popup script that WGR_CharList references (~/DesktopModules/IXNELIO-WoWGuildRoster/overlib.js)
 * and that no package registry serves. Only the calls the module's pages make: overlib(html) shows the html in a
 * popup beside the mouse (further arguments, overLIB's commands, are ignored) and nd() hides it.
 */
var ol_mouseX = 0, ol_mouseY = 0;

document.addEventListener('mousemove', function (e) {
    ol_mouseX = e.pageX;
    ol_mouseY = e.pageY;
    var div = document.getElementById('overDiv');
    if (div && div.style.visibility == 'visible') {
        div.style.left = (ol_mouseX + 12) + 'px';
        div.style.top = (ol_mouseY + 12) + 'px';
    }
});

function overlib(html) {
    var div = document.getElementById('overDiv');
    if (!div) {
        div = document.createElement('div');
        div.id = 'overDiv';
        div.style.cssText = 'position: absolute; z-index: 1000; max-width: 300px; padding: 4px; border: 1px solid #333; background: #ffffe0; font-size: 11px;';
        document.body.appendChild(div);
    }
    div.innerHTML = html;
    div.style.left = (ol_mouseX + 12) + 'px';
    div.style.top = (ol_mouseY + 12) + 'px';
    div.style.visibility = 'visible';
    return true;
}

function nd() {
    var div = document.getElementById('overDiv');
    if (div) {
        div.style.visibility = 'hidden';
    }
    return true;
}
