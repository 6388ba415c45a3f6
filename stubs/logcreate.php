<?php
// Stand-in for the log server's logcreate.php: appends each error it receives (time, E and S)
// to logcreate.log beside this file.
file_put_contents(__DIR__ . '/logcreate.log',
    date('c') . "\nE: " . ($_GET['E'] ?? '') . "\nS: " . ($_GET['S'] ?? '') . "\n\n", FILE_APPEND);
