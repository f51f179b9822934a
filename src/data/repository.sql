-- The repository's schema: each user's options and saved lists. A web application makes its
-- data\repository.mdb from it: sqlite3 data/repository.mdb < data/repository.sql
create table users (username text primary key, firstaccess text, lastaccess text);
create table options (username text primary key, xml text);
create table ConditionalHighlights (username text, connectionstring text, xml text);
create table CalculatedMembers (username text, connectionstring text, xml text);
create table Filters (username text, connectionstring text, xml text);
