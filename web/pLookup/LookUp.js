// Lookup pop-ups: the opener remembers the fields (form names) the chosen row's values go to
var jsLookUpFields, jsLookUpButton;

function jsOpenLookUp(url, fields)
{
    var src = window.event && window.event.target;
    jsLookUpFields = fields;
    jsLookUpButton = src && src.type == 'image' ? src : null;
    window.open(url, 'LookUp', 'scrollbars=yes,resizable=yes,width=600,height=400');
    return false;
}

function jsOpenLookUp2(url, f1, f2) { return jsOpenLookUp(url, [f1, f2]); }

function jsOpenLookUp3(url, f1, f2, f3) { return jsOpenLookUp(url, [f1, f2, f3]); }

// writes the values into the fields in order; a server ImageButton is then clicked as usual (posts name.x/name.y)
function jsLookUpSet(values)
{
    for (var i = 0; i < jsLookUpFields.length; i++)
    {
        var f = document.getElementsByName(jsLookUpFields[i])[0];
        if (f) f.value = values[i];
    }
    if (jsLookUpButton)
    {
        jsLookUpButton.onclick = null;
        jsLookUpButton.click();
    }
}

// in the pop-up: hand the chosen row to the opener
function jsLookUpPick(values)
{
    opener.jsLookUpSet(values);
    close();
}

function jsLookUpFile(name)
{
    opener.document.querySelector('[name$="utxt_file"]').value = name;
    close();
}
